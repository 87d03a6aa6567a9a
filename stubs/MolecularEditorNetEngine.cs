// Stand-in for the unmanaged molecular editor and its wrapper, which cannot be had here: it reads
// V2000 molfiles itself, shows no editor window and marks each atom with one dark pixel.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Media;
using BelneLia.LanroVex.MMControls;
using BelneLia.LanroVex.MolecularDrawing.Interop;

namespace BelneLia.LanroVex.UnmanagedWrapper
{
    public class MolecularEditorNetEngine : IMoleculeDrawingEngine, IMoleculeRenderEngine
    {
        // The molecule last read.
        private double[] _x, _y;
        private string[] _symbols;
        private int[][] _bonds;

        public static IMoleculeDrawingEngine CreateMoleculeDrawingEngine()
        {
            return new MolecularEditorNetEngine();
        }

        public static IMoleculeRenderEngine CreateMoleculeRenderEngine()
        {
            return new MolecularEditorNetEngine();
        }

        private void Read(string[] lines)
        {
            int atoms = int.Parse(lines[3].Substring(0, 3)), bonds = int.Parse(lines[3].Substring(3, 3));
            var atomLines = Enumerable.Range(4, atoms).Select(i => lines[i].PadRight(34)).ToArray();
            _x = atomLines.Select(line => double.Parse(line.Substring(0, 10), CultureInfo.InvariantCulture)).ToArray();
            _y = atomLines.Select(line => double.Parse(line.Substring(10, 10), CultureInfo.InvariantCulture)).ToArray();
            _symbols = atomLines.Select(line => line.Substring(31, 3).Trim()).ToArray();
            _bonds = Enumerable.Range(4 + atoms, bonds).Select(i => new[] { 0, 3, 6 }.Select(column => int.Parse(lines[i].Substring(column, 3))).ToArray()).ToArray();
            if (_bonds.Any(bond => Math.Min(bond[0], bond[1]) < 1 || Math.Max(bond[0], bond[1]) > atoms))
            {
                throw new FormatException();
            }
        }

        public void SimplyOpenMolecularEditor()
        {
            Console.WriteLine("Molecular editor opened with an empty molecule.");
        }

        public string[] OpenMolecularEditor(string[] molefileContentAsLines, bool forTDE, ref string fragmentName, out int fragmentConsistency, out bool changed)
        {
            changed = false;
            return CheckMolecularEditor(molefileContentAsLines, out fragmentConsistency);
        }

        public string[] CheckMolecularEditor(string[] molefileContentAsLines, out int fragmentConsistency)
        {
            try
            {
                Read(molefileContentAsLines);
                fragmentConsistency = 0;
            }
            catch
            {
                fragmentConsistency = 1;
            }
            return molefileContentAsLines;
        }

        public object CreateBitmapForMolefile(string[] molefileContentAsLines)
        {
            return CreateBitmapForMolefileInSpecialSize(molefileContentAsLines, 300, 300);
        }

        public object CreateBitmapForMolefileInSpecialSize(string[] molefileContentAsLines, double width, double height)
        {
            Read(molefileContentAsLines);
            int w = (int)width, h = (int)height;
            double left = _x.Min(), top = _y.Max();
            var scale = Math.Min((w - 1) / (_x.Max() - left + 1e-9), (h - 1) / (top - _y.Min() + 1e-9));
            var pixels = Enumerable.Repeat((byte)255, w * h).ToArray();
            for (int atom = 0; atom < _x.Length; atom++)
            {
                pixels[(int)((top - _y[atom]) * scale) * w + (int)((_x[atom] - left) * scale)] = 0;
            }
            return Encoding.ASCII.GetBytes("P5\n" + w + " " + h + "\n255\n").Concat(pixels).ToArray();
        }

        public void GenerateConnectionTable(string[] molefileContentAsLines, out int[] startAtomIndexes, out int[] endAtomIndexes, out string[] startAtomSymbols, out string[] endAtomSymbols, out int[] bondTypes, out string[] formulaAtomSymbols, out int[] formularAtomCounts)
        {
            Read(molefileContentAsLines);
            startAtomIndexes = _bonds.Select(bond => bond[0]).ToArray();
            endAtomIndexes = _bonds.Select(bond => bond[1]).ToArray();
            bondTypes = _bonds.Select(bond => bond[2]).ToArray();
            startAtomSymbols = startAtomIndexes.Select(atom => _symbols[atom - 1]).ToArray();
            endAtomSymbols = endAtomIndexes.Select(atom => _symbols[atom - 1]).ToArray();
            formulaAtomSymbols = _symbols.Distinct().ToArray();
            formularAtomCounts = formulaAtomSymbols.Select(symbol => _symbols.Count(s => s == symbol)).ToArray();
        }

        public MoleculeImage GetMoleculeImage(string[] molefileContentAsLines)
        {
            Read(molefileContentAsLines);
            var path = string.Concat(_bonds.Select(bond => FormattableString.Invariant($"M {_x[bond[0] - 1]},{-_y[bond[0] - 1]} L {_x[bond[1] - 1]},{-_y[bond[1] - 1]} ")));
            var drawing = new GeometryDrawing(null, new Pen(Brushes.Black, 0.05), Geometry.Parse(path));
            return new MoleculeImage { VectorImage = drawing, Size = drawing.Bounds.Size };
        }
    }
}
