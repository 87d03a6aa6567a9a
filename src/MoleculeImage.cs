/*
 * Carries a WPF vector drawing together with a size for it.
 */
using System.Windows;
using System.Windows.Media;

namespace BelneLia.LanroVex.MMControls
{
    public class MoleculeImage
    {
        public Drawing VectorImage { get; set; }
        public Size Size { get; set; }
    }
}
