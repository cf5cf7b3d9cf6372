/*
 * Checks the request throttle in Global and the image-to-Base64 conversion, including resizing
 * wide images and returning an empty string for a missing file.
 */
using AlneVio.Application.Core;
using AlneVio.Application.Services;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace AlneVio.Application.Tests
{
    [Collection("Loja")]
    public class GlobalTests
    {
        [Fact]
        public void A_call_past_MaxRequests_waits_for_the_rest_of_the_window()
        {
            var maxRequests = Convert.ToInt32(ConfigurationManager.AppSettings["MaxRequests"]);
            var window = Convert.ToInt32(ConfigurationManager.AppSettings["SecondsPerMaxRequests"]) * 1000;
            // Stops the timer so a tick cannot clear the count mid-test. Calling OnTimer by hand
            // sets up the state a tick leaves.
            Global.timer.Stop();
            try
            {
                Global.OnTimer(null, null);
                var watch = Stopwatch.StartNew();

                Global.addCount(maxRequests - 1);
                Global.isPossibleRequest();
                // With a 10-second window, for example, the first call must finish under 2000 ms
                // and the second must take at least 9000 ms.
                Assert.True(watch.ElapsedMilliseconds < window / 5, "below the limit no call waits");

                Global.addCount(1);
                Global.isPossibleRequest();
                Assert.True(watch.ElapsedMilliseconds >= window * 9 / 10, "past the limit the call waits");
            }
            finally
            {
                // Runs even on failure, so later tests find the count cleared and the timer
                // running.
                Global.OnTimer(null, null);
                Global.timer.Start();
            }
        }
    }

    public class ImageToBase64Tests
    {
        [Fact]
        public void A_missing_file_gives_an_empty_string()
        {
            Assert.Equal("", ImageToBase64.ConvertImageToBase64(Path.Combine(Path.GetTempPath(), "nao-existe.png")));
        }

        [Theory]
        [InlineData(2400, 1600, 1200, 800)]
        [InlineData(300, 200, 300, 200)]
        public void A_wide_image_is_scaled_to_1200_and_a_small_one_keeps_its_size(int width, int height, int newWidth, int newHeight)
        {
            var path = Path.Combine(Path.GetTempPath(), $"imagem-{width}x{height}.png");
            using (var bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, ImageFormat.Png);
            }

            var base64 = ImageToBase64.ConvertImageToBase64(path);

            // Decodes the Base64 back into an image so the test can read the output size.
            using var image = Image.FromStream(new MemoryStream(Convert.FromBase64String(base64)));
            Assert.Equal(newWidth, image.Width);
            Assert.Equal(newHeight, image.Height);
        }
    }
}
