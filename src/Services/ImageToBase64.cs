/*
 * Loads an image file, scales it down so a side above 1200 pixels becomes 1200, re-encodes it in
 * the file's own format and returns the bytes as Base64. A missing file, or an exception before
 * encoding finishes, gives an empty string, so callers cannot tell failure from absence.
 */
using System;
using System.Drawing;
using System.IO;

namespace AlneVio.Application.Services
{
    public class ImageToBase64
    {
        public static string ConvertImageToBase64(string imagePath)
        {
            // Starts empty, so both the missing-file path and the catch return an empty string.
            var encodeImage = "";
            try
            {
                if (File.Exists(imagePath))
                {
                    using (Image image = Image.FromFile(imagePath))
                    {
                        // Defaults to the original size, which stays in place when no branch below
                        // changes it.
                        var newWidth = image.Width;
                        var newHeight = image.Height;

                        using (MemoryStream m = new MemoryStream())
                        {
                            // Wide image: width is pinned to 1200 and height scaled, multiplying
                            // before dividing so integer truncation costs under one pixel;
                            // 2400x1800 becomes 1200x900.
                            if (image.Width > image.Height && image.Width > 1200)
                            {
                                newWidth = 1200;
                                newHeight = newWidth * image.Height / image.Width;
                            }
                            else if (image.Height > image.Width && image.Height > 1200)
                            {
                                // Tall image: height is pinned to 1200; 1000x3000 becomes
                                // 400x1200.
                                newHeight = 1200;
                                newWidth = newHeight * image.Width / image.Height;
                            }
                            else if (image.Width == image.Height && image.Width >= 1200 && image.Height >= 1200)
                            {
                                // A square of 1200 or more becomes exactly 1200x1200.
                                newWidth = 1200;
                                newHeight = 1200;
                            }
                            else if (image.Width < 1200 && image.Height < 900)
                            {
                                newWidth = image.Width;
                                newHeight = image.Height;
                            }
                            else if (image.Width == image.Height && image.Width < 1200 && image.Height < 1200)
                            {
                                newWidth = image.Width;
                                newHeight = image.Height;
                            }

                            // This Bitmap constructor draws the source at the new size, so the
                            // output is always re-encoded, even when the size is unchanged.
                            using (var modifyImage = new Bitmap(image, newWidth, newHeight))
                            {
                                // Saves in the source file's format, not in the Bitmap's default
                                // format.
                                modifyImage.Save(m, image.RawFormat);
                                encodeImage = Convert.ToBase64String(m.ToArray());
                            }
                        }
                    }
                }
                return encodeImage;
            }
            catch
            {
                // Any load, resize or encode error ends here.
                return encodeImage;
            }
        }
    }
}
