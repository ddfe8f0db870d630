/*
 * Wraps TraceSource so that each message is checked for characters not allowed in XML and cleaned
 * before it is emitted. On construction the instance adds itself to TraceManager's source list and
 * has its listener set, but only when tracing is enabled there. Each Trace* overload passes its
 * format through FilterException and then raises an event with a fixed type and id.
 */
using System.Linq;
using System.Xml;
using System.Diagnostics;
using System;
namespace Nokia.Marvin.Utilities
{
    public class MarvinTraceSource : TraceSource
    {
        public MarvinTraceSource(string source) : base(source)
        {
            // When tracing is disabled, the source is neither registered nor given a listener.
            if (TraceManager.Instance.TracingEnabled)
            {
                TraceManager.Instance.TraceSources.Add(this);
                TraceManager.Instance.SetListener(this);
            }
        }	
        
        public void TraceVerbose(string format, params object[] args)
        {
            // Only the format string is cleaned; the args are passed on as given.
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Verbose, 0, format, args);
        }
        public void TraceVerbose(string format)
        {
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Verbose, 0, format);
        }
        public void TraceError(string format, params object[] args)
        {
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Error, 0, format, args);
        }
        public void TraceError(string format)
        {
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Error, 0, format);
        }
        public void TraceWarning(string format, params object[] args)
        {
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Warning, 0, format, args);
        }
        public void TraceWarning(string format)
        {
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Warning, 0, format);
        }       
        public void TraceRouteInfo(string format, params object[] args)
        {
            format = FilterException(format);
            // Route messages share the Verbose level and are told apart from plain verbose ones by
            // event id 10 instead of 0.
            base.TraceEvent(TraceEventType.Verbose, 10, format, args);
        }
        public void TraceRouteInfo(string format)
        {
            format = FilterException(format);
            base.TraceEvent(TraceEventType.Verbose, 10, format);
        }
        private string FilterException(string message)
        {
            if (IsValidXmlString(message))
            {
                return message;
            }
            else
            {
                return RemoveInvalidXmlChars(message);
            }
        }
        private static bool IsValidXmlString(string text)
        {
            try
            {
                XmlConvert.VerifyXmlChars(text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }       
        private string RemoveInvalidXmlChars(string text)
        {
            var validXmlChars = text.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray();
            return new string(validXmlChars);
        }      
    }
}
