using System;
using PageUpX.Core.Log;

namespace IxraTia.Sante.Services.Interfaces
{
    /// <summary>
    /// The app's logger: the PageUpX logger contract, plus a form that logs an exception alone.
    /// </summary>
    public interface ILoggerService : IPuxLogger
    {
        void Error(Exception ex);
    }
}
