/*
 * Declares the engine contracts, which take a molfile as an array of its lines. One covers editor
 * operations and bitmaps, which come back typed as object so callers must cast them. The other
 * renders a molecule as a vector image.
 */
using BelneLia.LanroVex.MMControls;

namespace BelneLia.LanroVex.MolecularDrawing.Interop
{
    public interface IMoleculeDrawingEngine
    {
        void SimplyOpenMolecularEditor();
        /// <summary>
        /// fragmentName is passed by ref, so the call may replace the caller's name.
        /// </summary>
        string[] OpenMolecularEditor(string[] molefileContentAsLines, bool forTDE, ref string fragmentName, out int fragmentConsistency, out bool changed);
        string[] CheckMolecularEditor(string[] molefileContentAsLines, out int fragmentConsistency);
        object CreateBitmapForMolefile(string[] molefileContentAsLines);
        object CreateBitmapForMolefileInSpecialSize(string[] molefileContentAsLines, double width, double height);
        void GenerateConnectionTable(string[] molefileContentAsLines, out int[] startAtomIndexes, out int[] endAtomIndexes, out string[] startAtomSymbols, out string[] endAtomSymbols, out int[] bondTypes, out string[] formulaAtomSymbols, out int[] formularAtomCounts);
    }

    public interface IMoleculeRenderEngine
    {
        MoleculeImage GetMoleculeImage(string[] molefileContentAsLines);
    }
}
