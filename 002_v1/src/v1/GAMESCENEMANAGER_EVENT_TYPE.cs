using System;

namespace v1
{
    /// <summary>
    /// Enum to declare event types for game scene manager 
    /// </summary>
    public enum GAMESCENEMANAGER_EVENT_TYPE
    {
        /// <summary>
        /// Members take implicit values from their order, so append new event types at the end.
        /// </summary>
        QUIT,
        RESUME,
        PAUSE,
        RESET,
        WIN,
        LOSE,
        START,
        NOMOREMOVE,
        PLAYTIMEBOMBSEQUENCE, //To Play Time Bomb Sequence,
        FINISHBOOSTERTUTORIAL,
        PLAYBOSSWIN
    }
}
