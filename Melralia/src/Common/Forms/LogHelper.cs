/*
 * Logs through log4net, prefixing each message with the calling type and method found by walking
 * the stack. The static constructor loads LogHelper.config from the startup folder; if the file is
 * absent, every public method returns at once. Each public method first calls GetMessage, which
 * runs GetExecutingMethodName to refresh the per-thread caller names and current logger before the
 * message is written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace Melralia.Common.Forms
{
    /// <remarks>
    /// 아래의 컴파일 조건이 정의되어 있어야 합니다.
    /// Debug
    /// 1. DEBUG, TRACE, LOG
    /// 
    /// Release
    /// 2. TRACE, LOG
    /// </remarks>
    public class LogHelper
    {
        // Each thread keeps its own caller and logger, so concurrent calls do not mix them up.
        [ThreadStatic] static Dictionary<string, ILog> mLoggers;
        [ThreadStatic] static ILog mLogger;
        [ThreadStatic] static string mCallerTypeName;
        [ThreadStatic] static string mCallerMethodName;
        /// <summary>
        /// Set once by the static constructor and checked by every public method before anything
        /// else.
        /// </summary>
        static readonly bool mFileNotFound;

        static LogHelper()
        {
            FileInfo file = new FileInfo(Application.StartupPath + "\\LogHelper.config");
            if (!file.Exists)
                mFileNotFound = true;
            else
                XmlConfigurator.Configure(file);
        }

        /// <summary>
        /// Skips its own frame, then takes the first frame whose method belongs to a type other
        /// than LogHelper, so the GetMessage and public overload frames are passed over. The logger
        /// is named by the short type name, not the namespace-qualified one.
        /// </summary>
        static void GetExecutingMethodName()
        {
            StackTrace callStack = new StackTrace(1, false);
            for (int i = 0; i < callStack.FrameCount; i++)
            {
                StackFrame frame = callStack.GetFrame(i);
                MethodBase method = frame.GetMethod();
                if (method.DeclaringType != typeof(LogHelper))
                {
                    mCallerTypeName = method.DeclaringType.Name;
                    mCallerMethodName = method.Name;
                    break;
                }
            }

            // The first call on a thread builds the cache. Later calls switch loggers only when
            // the caller type has changed, for example a call from type OrderForm after one from
            // type Grid.
            if (mLoggers == null)
            {
                mLogger = LogManager.GetLogger(mCallerTypeName);
                mLoggers = new Dictionary<string, ILog>();
                mLoggers.Add(mCallerTypeName, mLogger);
            }
            else if (mLogger == null || String.Compare(mLogger.Logger.Name, mCallerTypeName) != 0)
            {
                // Bounds the cache: once it holds 21 or more loggers it is emptied before the
                // lookup, and the current logger is then fetched and added again.
                if (mLoggers.Count > 20)
                    mLoggers.Clear();
                if (mLoggers.ContainsKey(mCallerTypeName))
                {
                    mLogger = mLoggers[mCallerTypeName];
                }
                else
                {
                    mLogger = LogManager.GetLogger(mCallerTypeName);
                    mLoggers.Add(mCallerTypeName, mLogger);
                }
            }
        }

        static string GetMessage(string message)
        {
            GetExecutingMethodName();
            // A null message becomes empty, so the result still ends with "Type::Method => ".
            if (message == null)
                message = "";
            return mCallerTypeName + "::" + mCallerMethodName + " => " + message;
        }

        /// <summary>
        /// Because of Conditional("LOG"), calls are compiled away wherever the LOG symbol is not
        /// defined at the call site.
        /// </summary>
        [Conditional("LOG")]
        public static void Debug()
        {
            if (mFileNotFound) return;
            string message = GetMessage("");
            mLogger.Debug(message);
        }

        [Conditional("LOG")]
        public static void Debug(string message)
        {
            if (mFileNotFound) return;
            message = GetMessage(message);
            mLogger.Debug(message);
        }

        [Conditional("LOG")]
        public static void Debug(string message, Exception ex)
        {
            if (mFileNotFound) return;
            message = GetMessage(message);
            mLogger.Debug(message, ex);
        }

        [Conditional("LOG")]
        public static void Error(Exception ex)
        {
            if (mFileNotFound) return;
            string message = GetMessage("");
            mLogger.Error(message, ex);
        }

        [Conditional("LOG")]
        public static void Error(string message, Exception ex)
        {
            if (mFileNotFound) return;
            message = GetMessage(message);
            mLogger.Error(message, ex);
        }

        [Conditional("LOG")]
        public static void Warn()
        {
            if (mFileNotFound) return;
            string message = GetMessage("");
            mLogger.Warn(message);
        }

        [Conditional("LOG")]
        public static void Warn(string message)
        {
            if (mFileNotFound) return;
            message = GetMessage(message);
            mLogger.Warn(message);
        }

        [Conditional("LOG")]
        public static void Warn(string message, Exception ex)
        {
            if (mFileNotFound) return;
            message = GetMessage(message);
            mLogger.Warn(message, ex);
        }
    }
}
