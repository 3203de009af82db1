// Stand-in for the archive server (Saperion): one control (field) of an open mask: name, type (1 input
// field), id (8192 + its one-based position), value and state. The stand-in has no windows: HWnd is 0.
namespace Saperion
{
    public class Control
    {
        internal Control(string name, int type, int position, string preset)
        {
            Name = name;
            Type = type;
            IDNr = 8192 + position;
            Preset = preset ?? string.Empty;
        }

        internal string Preset { get; }

        public string Name { get; }

        public int Type { get; }

        public int IDNr { get; }

        public int HWnd { get; set; }

        public string Value { get; set; } = string.Empty;

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;
    }
}
