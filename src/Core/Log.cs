/*
 * Appends timestamped lines to a file named LOG in the directory of the running assembly. Both
 * AddLog overloads resolve that path, create the file when absent, append one line through
 * AppendLog and return true. They return false if anything throws, so callers never see a logging
 * exception.
 */
using System;
using System.IO;
using System.Reflection;

namespace AlneVio.Application.Core
{
    public class Log
    {

        #region Internal props

        /// <summary>
        /// Reset to the assembly directory on each AddLog call.
        /// </summary>
        public static string caminhoLog = null;

        #endregion



        /// <summary>
        /// Método que persiste em arquivo as informações de log.
        /// </summary>
        /// <param name="mensagem"></param>
        /// <returns></returns>
        public static bool AddLog(string mensagem)
        {


            try
            {
                caminhoLog = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var path = Path.Combine(caminhoLog, "LOG");

                if (!File.Exists(path))
                {
                    // Create a file to write to.
                    File.Create(path).Close();
                }

                // Disposing the writer flushes and closes the file before true is returned.
                using (StreamWriter sw = File.AppendText(path))
                {
                    AppendLog(mensagem, sw);
                }

                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }


        public static bool AddLog(Exception exception)
        {
            try
            {
                caminhoLog = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var path = Path.Combine(caminhoLog, "LOG");

                if (!File.Exists(path))
                {
                    // Create a file to write to.
                    File.Create(path).Close();
                }

                using (StreamWriter sw = File.AppendText(path))
                {
                    // ToString gives the exception's type, message and stack trace; a null
                    // argument throws here and the method returns false.
                    AppendLog(exception.ToString(), sw);
                }

                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Método que vai adicionar Nova linha no log.
        /// </summary>
        /// <param name="mensagem"></param>
        /// <returns></returns>
        private static void AppendLog(string mensagem, TextWriter txtWriter)
        {
            try
            {
                // Line format: the local time in the current culture's default form, then ' :: >
                // MSG > ', then the message.
                txtWriter.WriteLine(string.Format("{0} :: > MSG > {1}", DateTime.Now, mensagem));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

    }
}
