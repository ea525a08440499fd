/*
 * Generic wrapper for a web call's result: the typed Value plus raw Content, error, code, message,
 * link and HTTP status. StatusCode alone has no setter, so it comes from the implementing type.
 */
namespace Jallatia.Mobility.Interfaces
{
    using System.Net;

    public interface IServiceResponse<T>
    {
        string code
        {
            get; set;
        }

        string Content
        {
            get; set;
        }

        System.Exception Error
        {
            get; set;
        }

        string message
        {
            get; set;
        }

        string href
        {
            get;
            set;
        }

        HttpStatusCode StatusCode
        {
            get;
        }

        T Value
        {
            get; set;
        }
    }
}
