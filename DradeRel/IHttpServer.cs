/*
 * Contract for a server that can start and stop listening.
 */
namespace DradeRel
{
    interface IHttpServer
    {
        void listen();

        void stopListen();
    }
}
