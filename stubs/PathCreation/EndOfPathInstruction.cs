// Stand-in for PathCreation's EndOfPathInstruction: what a distance beyond the path's ends means.
namespace PathCreation
{
    public enum EndOfPathInstruction
    {
        /// <summary>Past the end comes the start again.</summary>
        Loop,
        /// <summary>Past the end goes back along the path.</summary>
        Reverse,
        /// <summary>Past either end stays at it.</summary>
        Stop,
    }
}
