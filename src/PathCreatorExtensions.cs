using PathCreation;

/// <summary>
/// The way point a path belongs to, read as the path's parameters.
/// </summary>
public static class PathCreatorExtensions
{
    extension(PathCreator pathCreator)
    {
        public WayPoint path_Parameters => pathCreator.GetComponent<WayPoint>();
    }
}
