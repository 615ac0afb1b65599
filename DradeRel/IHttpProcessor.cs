/*
 * Contract for handling one HTTP exchange: parse the request line and headers, dispatch GET or
 * POST handling, then write a success response (content type defaults to text/html) or a failure
 * response.
 */
namespace DradeRel
{
    interface IHttpProcessor
    {
        void process();

        void parseRequest();

        void readHeaders();

        void handleGETRequest();

        void handlePOSTRequest();

        void handlePOST();

        void writeSuccess(string content_type = "text/html");

        void writeFailure();
    }
}
