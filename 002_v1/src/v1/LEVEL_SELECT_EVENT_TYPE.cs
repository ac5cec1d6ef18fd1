using System;

namespace v1
{
    /// <summary>
    /// Enum to declare event types for level select 
    /// </summary>
    public enum LEVEL_SELECT_EVENT_TYPE
    {
        /// <summary>
        /// Values follow declaration order; append new event types at the end.
        /// </summary>
        SHOW_GUI,
        HIDE_GUI,
        UNLOCK_CHAPTER_BY_PASSPORT,
        UPDATE_USER_INFO,
        UPDATE_PASSPORT,
        PLANE_FLYING,
        UPDATE_MAIL_COUNT,
        UPDATE_LOCALIZATON,
        UPDATE_GIFT_ICON,
    }
}
