namespace v1
{
    /// <summary>
    /// Tutorial Phase Type_
    /// 0  = Instruction Phase
    /// 1  = Quest Phase
    /// </summary>
    public enum TutorialPhaseType
    {
        /// <summary>
        /// Instruction is 0 and Quest is 1, matching the summary.
        /// </summary>
        Instruction,
        Quest
    }
}
