/*
 * Contract for starting the application, with the start routine passed as an untyped Delegate.
 */
using System;

namespace DradeRel
{
    interface IClient
    {
        void StartApplication(Delegate method);
    }
}
