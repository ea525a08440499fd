/*
 * Carries the result of one HTTP call: the status, the deserialized value or the error, the raw
 * body, and the href, code and message fields of an error body.
 */
using System;
using System.Net;
using Jallatia.Mobility.Interfaces;

namespace Jallatia.Mobility.Services
{
    public class ServiceResponse<T> : IServiceResponse<T>
    {
        /// <summary>
        /// Success form: value and status. The other constructor builds failures that carry an
        /// exception and message instead.
        /// </summary>
        public ServiceResponse(T value, HttpStatusCode statusCode)
        {
            Value = value;
            StatusCode = statusCode;
        }

        public ServiceResponse(HttpStatusCode statusCode, Exception error = null, string message = "")
        {
            StatusCode = statusCode;
            Error = error;
            this.message = message;
        }

        /// <summary>
        /// The status is fixed at construction, so changing it means building a new response.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }

        public T Value { get; set; }

			   public string Content { get; set; }

        public Exception Error { get; set; }

        public string href { get; set; }

        public string code { get; set; }

        public string message { get; set; }

    }
}
