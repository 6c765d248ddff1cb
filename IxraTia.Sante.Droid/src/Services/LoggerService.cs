using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using IxraTia.Sante.Services;
using IxraTia.Sante.Droid.Services;
using IxraTia.Sante.Commons;
using Xamarin.Forms;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(LoggerService))]

namespace IxraTia.Sante.Droid.Services
{
    public class LoggerService : Sante.Services.Interfaces.ILoggerService, PageUpX.Core.Log.IPuxLogger
    {
        #region IPuxLogger

        private string _date => DateTime.Now.ToString("HH:mm:ss");

        private string _startSymbols => $"######################## =>";

        #endregion

        #region public methods

        #region PuxLogger

        /// <summary>
        /// The debug.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="ex">
        /// The ex.
        /// </param>
        /// <param name="callingMethod">
        /// The calling method.
        /// </param>
        /// <param name="callerFilePath">
        /// The caller file path.
        /// </param>
        /// <param name="callerLineNumber">
        /// The caller line number.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public void Debug(string info = null, Exception ex = null,
                          [CallerMemberName] string callingMethod = "",
                          [CallerFilePath] string callerFilePath = "",
                          [CallerLineNumber] int callerLineNumber = -1,
                          params object[] parameters)
        {
            WriteToConsole("debug", info, ex, callingMethod, callerFilePath, callerLineNumber, parameters);
        }

        /// <summary>
        /// The error.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="ex">
        /// The ex.
        /// </param>
        /// <param name="callingMethod">
        /// The calling method.
        /// </param>
        /// <param name="callerFilePath">
        /// The caller file path.
        /// </param>
        /// <param name="callerLineNumber">
        /// The caller line number.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public void Error(string info = null, Exception ex = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters)
        {
            WriteToConsole("error", info, ex, callingMethod, callerFilePath, callerLineNumber, parameters);
        }

        /// <summary>
        /// Logs an exception alone, as the error form with no text.
        /// </summary>
        public void Error(Exception ex)
        {
            Error(null, ex);
        }

        /// <summary>
        /// The info.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="callingMethod">
        /// The calling method.
        /// </param>
        /// <param name="callerFilePath">
        /// The caller file path.
        /// </param>
        /// <param name="callerLineNumber">
        /// The caller line number.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public void Info(string info = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters)
        {
            WriteToConsole("info", info, null, callingMethod, callerFilePath, callerLineNumber, parameters);
        }

        /// <summary>
        /// The warning.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="callingMethod">
        /// The calling method.
        /// </param>
        /// <param name="callerFilePath">
        /// The caller file path.
        /// </param>
        /// <param name="callerLineNumber">
        /// The caller line number.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public void Warning(string info = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters)
        {
        }

        /// <summary>
        /// The fatal.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="ex">
        /// The ex.
        /// </param>
        /// <param name="callingMethod">
        /// The calling method.
        /// </param>
        /// <param name="callerFilePath">
        /// The caller file path.
        /// </param>
        /// <param name="callerLineNumber">
        /// The caller line number.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public void Fatal(string info = null, Exception ex = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters)
        {
            WriteToConsole("fatal", info, ex, callingMethod, callerFilePath, callerLineNumber, parameters);
        }
        #endregion

        /// <summary>
        /// The write to console.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="ex">
        /// The ex.
        /// </param>
        /// <param name="callingMethod">
        /// The calling method.
        /// </param>
        /// <param name="callerFilePath">
        /// The caller file path.
        /// </param>
        /// <param name="callerLineNumber">
        /// The caller line number.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public async void WriteToConsole(string name, string info = null, Exception ex = null, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = -1, params object[] parameters)
        {
            name = name.ToUpper();
        }
        #endregion
    }
}
