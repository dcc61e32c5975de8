/*
 * Holds an e-mail account address, an error description, a state and a creation time. The
 * constructor and _reset set the time to now, clear both texts and set the state to Undefind.
 */
using System;
using System.Net.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaVio.Functions
{
    public class EMailAccountState
    {
        public enum State
        {
            OK,
            Error,
            Undefind,
            Init
        }

        public EMailAccountState()
        {
            _reset();
        }

        public void                 _reset()
        {
            __creationDateTime      = DateTime.Now;
            __eMailAccountAddress   = null;
            __errorDescription      = null;
            __state                 = State.Undefind;
        }

        public DateTime             __creationDateTime { get; set; }
        public string               __eMailAccountAddress { get; set; }
        public string               __errorDescription { get; set; }

        /// <summary>
        /// Json.NET writes the state as its member name, such as "OK", rather than as a number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public State                __state { get; set; }
    }
}
