namespace Cynebex
{
    /// <summary>
    /// The suite's programs, chosen by "--t=" on the command line. Unknown (0) is the default when
    /// none is named.
    /// </summary>
    public enum ApplicationType
    {
        Unknown = 0,
        RalnebexUser,
        RalnebexBoard,
        RalnebexAssistant,
        RalnebexSubjectToolService,
        RalnebexService,
        RalnebexDaemon,
    }
}
