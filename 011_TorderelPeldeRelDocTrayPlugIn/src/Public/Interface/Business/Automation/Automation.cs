/*
 * Describes one recognised value on a document page: its key, text, page number, position, size
 * and confidence.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.Automation
{
    public class AutomationGeometry
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public int Page { get; set; }

        public AutomationLocation Location { get; set; }
        public AutomationSize Size { get; set; }

        public AutomationConfidence Confidence { get; set; }

        public AutomationGeometry()
        {
            // Location and Size start as zero-valued objects rather than null, so their X, Y,
            // Width and Height can be read right after construction.
            this.Location = new AutomationLocation(0, 0);
            this.Size = new AutomationSize(0, 0);
        }
    }

    public class AutomationLocation
    {
        public int X { get; set; }
        public int Y { get; set; }

        public AutomationLocation(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }

    public class AutomationSize
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public AutomationSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }
    }
}
