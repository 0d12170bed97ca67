/*
 * Response envelope carrying a status code, a user hint, a debug message and a trace id. The
 * parameterless constructor gives code 200. Tid is read from Activity.Current at construction and
 * stays null when no activity is running.
 */
using System;

namespace MileZo.ComponentModels
{
    [Serializable]
    public class EnvelopMessage
    {
        public EnvelopMessage() : this(200)
        {
        }

        public EnvelopMessage(int code, string? hintMessage = null, string? debugMessage = null)
        {
            Code = code;
            Msg = hintMessage;
            ErrMsg = debugMessage;

            var activity = System.Diagnostics.Activity.Current;
            if (activity != null)
            {
                Tid = activity.GetTraceId();
            }
        }

        public int Code { get; set; }

        public string? Msg { get; set; }
        
        public string? ErrMsg { get; set; }

        public string? Tid { get; set; }
    }
}
