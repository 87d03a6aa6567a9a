/*
 * Declares two contracts. The presenter interface adds nothing to the drawing-engine contract it
 * extends. The proxy interface repeats the editor operations without the parameterless open or the
 * default-size bitmap, adds text compression, and returns special-size bitmaps as a WPF
 * ImageSource instead of object.
 */
using System.Windows.Media;
using BelneLia.LanroVex.MolecularDrawing.Interop;

namespace BelneLia.LanroVex.Infrastructure
{
    public interface IMolecularEditorPresenter : IMoleculeDrawingEngine
    {
    }

    public interface IMoleculeDrawingProxy
    {
        string CompressText(string text);
        string DecompressText(string text);
        string[] OpenMolecularEditor(string[] molefileContentAsLines, bool forTDE, ref string fragmentName, out int fragmentConsistency, out bool changed);
        string[] CheckMolecularEditor(string[] molefileContentAsLines, out int fragmentConsistency);
        ImageSource CreateBitmapForMolefileInSpecialSize(string[] molefileContentAsLines, double width, double height);
        void GenerateConnectionTable(string[] molefileContentAsLines, out int[] startAtomIndexes, out int[] endAtomIndexes, out string[] startAtomSymbols, out string[] endAtomSymbols, out int[] bondTypes, out string[] formulaAtomSymbols, out int[] formularAtomCounts);
    }
}
