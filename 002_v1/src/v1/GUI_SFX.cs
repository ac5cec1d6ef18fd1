namespace v1
{
    /// <summary>
    /// Values follow declaration order; add new sounds at the end.
    /// </summary>
    public enum GUI_SFX
    {
        BUTTON_UP,//maintained as class, 1 per play
        WALKING,//destroy on play done
        UNLOCK_LEVEL,
        STAR1,
        STAR2,
        STAR3,
        TIMETICK,
        FINALIZE,
        BONUS,// destroy on done

        //msg box
        MSG_BIG_IN,
        MSG_BIG_OUT,
        MSG_MED_IN,
        MSG_MED_OUT,
        MSG_MED_2_IN,
        MSG_MED_2_OUT,
        MSG_OBL_TOP_IN,
        MSG_OBL_TOP_OUT,
        MSG_OBL_BOT_IN,
        MSG_OBL_BOT_OUT,
        MSG_BIG_WHISTLE_IN//small all puff of white
    }
}
