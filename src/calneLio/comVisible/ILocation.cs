namespace calneLio.comVisible
{
    /// <summary>
    /// Rectangle of the visible signature in PDF user-space points; implemented by Location.
    /// </summary>
    public interface ILocation
    {
        int bottomLeftX { get; set; }

        int bottomLeftY { get; set; }

        int topRightX { get; set; }

        int topRightY { get; set; }
    }
}
