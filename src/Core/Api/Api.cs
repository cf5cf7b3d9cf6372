/*
 * Base for the service clients. Each instance builds its own HttpClient from the URL app setting,
 * and subclasses hand that client to Refit with the shared Settings.
 */
using System;
using System.Configuration;
using System.Net.Http;

namespace AlneVio.Application.Core.Api
{
    public class Api
    {
        protected HttpClient HttpClient;

        // The DTOs name their JSON fields with Newtonsoft's [JsonProperty].
        protected static readonly Refit.RefitSettings Settings = new Refit.RefitSettings(new Refit.NewtonsoftJsonContentSerializer());

        public Api()
        {
            HttpClient = new HttpClient
            {
                BaseAddress = new Uri(ConfigurationManager.AppSettings["URL"]),
                Timeout = TimeSpan.FromMilliseconds(500_000)
            };
        }
    }
}
