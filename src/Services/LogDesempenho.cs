/*
 * Appends timestamped progress lines to the file at Global.LogPath, but only while Global.Logs
 * equals 1. Each method follows the same steps: create the file if it is missing, open an
 * appending writer, write one line, then close it. No handle is kept between calls. Lines mark the
 * start and end of the integration, requests sent and replies received, named stages, per-code
 * stock send counts and free text.
 */
using AlneVio.Application.Core;
using System;
using System.IO;

namespace AlneVio.Application.Services
{
    public class LogDesempenho
    {
        /// <summary>
        /// Read once when the instance is built, so a later change to Global.LogPath does not reach
        /// an existing instance.
        /// </summary>
        string caminhoLog = Global.LogPath;

        public void LogIntegracaoIni()
        {
            // Only the exact value 1 enables output; any other value makes every method in this
            // class do nothing.
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    // File.Create returns an open stream; closing it at once releases the file
                    // before AppendText opens it.
                    File.Create(caminhoLog).Close();
                }

                // The file is opened and closed on each call, so lines already written stay on
                // disk if the process stops later.
                StreamWriter w = File.AppendText(caminhoLog);
                // DateTime.Now.ToString() uses the current culture, so the timestamp format
                // depends on machine settings.
                w.WriteLine("Iniciou integração com a Moovin às " + DateTime.Now.ToString());
                w.Close();
            }
        }

        public void LogIntegracaoFim()
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // Same steps as LogIntegracaoIni, with the closing message.
                w.WriteLine("Terminou integração com a Moovin às " + DateTime.Now.ToString());
                w.Close();
            }
        }

        public void LogReq()
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // Written when data is sent; LogRes writes the matching reply line.
                w.WriteLine("Enviou informação para a Moovin às " + DateTime.Now.ToString());
                w.Close();
            }
        }

        public void LogReqEstoque(string codigo, int vezes)
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // The timestamp follows the count with no separator; for code A1 and 3 sends the
                // line reads "Estoque código A1, enviado 3 vezes" with the date right after it.
                w.WriteLine(string.Format("Estoque código {0}, enviado {1} vezes", codigo, vezes) + DateTime.Now.ToString());
                w.Close();
            }
        }

        public void LogAnyString(string text)
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // Here the timestamp comes first and the text is joined directly, so a caller must
                // supply any leading space.
                w.WriteLine(DateTime.Now.ToString() + text);
                w.Close();
            }
        }

        public void LogRes()
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // Written when a reply arrives; pairs with LogReq.
                w.WriteLine("Retornou informação da Moovin às " + DateTime.Now.ToString());
                w.Close();
            }
        }

        public void LogEtapaIni(string etapa)
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // The etapa text is inserted as given, so calling LogEtapaFim with the same text
                // gives start and end lines that can be matched in the file.
                w.WriteLine("Iniciou " + etapa + " às " + DateTime.Now.ToString());
                w.Close();
            }
        }

        public void LogEtapaFim(string etapa)
        {
            if (Global.Logs == 1)
            {
                if (!File.Exists(caminhoLog))
                {
                    File.Create(caminhoLog).Close();
                }

                StreamWriter w = File.AppendText(caminhoLog);
                // Ends the stage line begun by LogEtapaIni; nothing checks that a matching start
                // was logged.
                w.WriteLine("Finalizou " + etapa + " às " + DateTime.Now.ToString());
                w.Close();
            }
        }
    }
}
