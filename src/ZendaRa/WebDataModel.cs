/*
 * The JSON answers of the game server.
 */
using System;

namespace ZendaRa
{
    public static class WebDataModel
    {
        [Serializable]
        public class TimestampModel
        {
            public bool status;
            public int time;
        }
    }
}
