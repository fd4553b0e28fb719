/*
 * Holds the corner coordinates that PDFSignerHelper uses to place the visible signature rectangle.
 */
namespace calneLio.comVisible
{
    class Location : ILocation
    {
        public int bottomLeftX { get; set; }

        public int bottomLeftY { get; set; }

        public int topRightX { get; set; }

        public int topRightY { get; set; }
    }
}
