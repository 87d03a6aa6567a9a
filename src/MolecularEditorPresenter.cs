/*
 * Forwards molecule editing, checking, bitmap and connection-table requests to native engines that
 * are created lazily by MolecularEditorNetEngine. Most IMolecularEditorPresenter members pass
 * their arguments straight to the drawing engine. The explicit IMoleculeDrawingProxy members call
 * back into those public methods, except the sized-bitmap method, which uses the render engine
 * instead. The compress and decompress members use string extension methods.
 */
using System.Windows.Media;
using BelneLia.LanroVex.Infrastructure;
using BelneLia.LanroVex.MolecularDrawing.Helpers;
using BelneLia.LanroVex.MolecularDrawing.Interop;
using BelneLia.LanroVex.MMControls;
using BelneLia.LanroVex.UnmanagedWrapper;

namespace BelneLia.LanroVex.MolecularEditor
{
    public class MolecularEditorPresenter:IMolecularEditorPresenter, IMoleculeDrawingProxy
    {
        private IMoleculeRenderEngine _moleculeRenderEngine;
        private IMoleculeRenderEngine MoleculeRenderEngine
        {
            // The engine is created on the first access and then cached in the field, so every
            // later call uses the same engine instance.
            get { return _moleculeRenderEngine ?? (_moleculeRenderEngine = MolecularEditorNetEngine.CreateMoleculeRenderEngine()); }
        }

        private IMoleculeDrawingEngine _moleculeDrawingEngine;
        private IMoleculeDrawingEngine MoleculeDrawingEngine
        {
            get { return _moleculeDrawingEngine ?? (_moleculeDrawingEngine = MolecularEditorNetEngine.CreateMoleculeDrawingEngine()); }
        }


        public void SimplyOpenMolecularEditor()
        {
            MoleculeDrawingEngine.SimplyOpenMolecularEditor();
        }

        /// <summary>
        /// fragmentName is passed by ref, so the caller's value goes into the engine and is
        /// replaced by whatever the engine writes back.
        /// </summary>
        public string[] OpenMolecularEditor(string[] molefileContentAsLines, bool forTDE, ref string fragmentName, out int fragmentConsistency, out bool changed)
        {
            return MoleculeDrawingEngine.OpenMolecularEditor(molefileContentAsLines, forTDE, ref fragmentName, out fragmentConsistency, out changed);
        }

        public string[] CheckMolecularEditor(string[] molefileContentAsLines, out int fragmentConsistency)
        {
            return MoleculeDrawingEngine.CheckMolecularEditor(molefileContentAsLines, out fragmentConsistency);
        }

        public object CreateBitmapForMolefile(string[] molefileContentAsLines)
        {
            return MoleculeDrawingEngine.CreateBitmapForMolefile(molefileContentAsLines);
        }

        /// <summary>
        /// Returns the drawing engine's result as a plain object. The IMoleculeDrawingProxy version
        /// of this method follows a different path.
        /// </summary>
        public object CreateBitmapForMolefileInSpecialSize(string[] molefileContentAsLines, double width, double height)
        {
            return MoleculeDrawingEngine.CreateBitmapForMolefileInSpecialSize(molefileContentAsLines, width, height);
        }

        public void GenerateConnectionTable(string[] molefileContentAsLines, out int[] startAtomIndexes, out int[] endAtomIndexes, out string[] startAtomSymbols, out string[] endAtomSymbols, out int[] bondTypes, out string[] formulaAtomSymbols, out int[] formularAtomCounts)
        {
            MoleculeDrawingEngine.GenerateConnectionTable(molefileContentAsLines, out startAtomIndexes, out endAtomIndexes, out startAtomSymbols, out endAtomSymbols, out bondTypes, out formulaAtomSymbols, out formularAtomCounts);
        }

        /// <summary>
        /// Implemented explicitly, so CompressText and DecompressText can only be reached through
        /// an IMoleculeDrawingProxy reference.
        /// </summary>
        string IMoleculeDrawingProxy.CompressText(string text)
        {
            return text.CompressText();
        }

        string IMoleculeDrawingProxy.DecompressText(string text)
        {
            return text.DecompressText();
        }

        /// <summary>
        /// Calls the public method, so both interfaces go through the same drawing-engine call.
        /// </summary>
        string[] IMoleculeDrawingProxy.OpenMolecularEditor(string[] molefileContentAsLines, bool forTDE, ref string fragmentName, out int fragmentConsistency, out bool changed)
        {
            return OpenMolecularEditor(molefileContentAsLines, forTDE, ref fragmentName, out fragmentConsistency, out changed);
        }

        string[] IMoleculeDrawingProxy.CheckMolecularEditor(string[] molefileContentAsLines, out int fragmentConsistency)
        {
            return CheckMolecularEditor(molefileContentAsLines, out fragmentConsistency);
        }

        /// <summary>
        /// Unlike the public overload, this method uses the render engine. It takes the molecule's
        /// vector image and its natural size and passes both, together with the requested width and
        /// height, to ImageHelper to produce the returned ImageSource.
        /// </summary>
        ImageSource IMoleculeDrawingProxy.CreateBitmapForMolefileInSpecialSize(string[] molefileContentAsLines, double width, double height)
        {
            var moleImage = MoleculeRenderEngine.GetMoleculeImage(molefileContentAsLines);
            return ImageHelper.GetRenderTargetBitmapLessThanTargetSize(moleImage.VectorImage, moleImage.Size,
                new System.Windows.Size(width, height));
        }

        /// <summary>
        /// Calls the public method so the connection-table outputs come from the drawing engine for
        /// both interfaces.
        /// </summary>
        void IMoleculeDrawingProxy.GenerateConnectionTable(string[] molefileContentAsLines, out int[] startAtomIndexes, out int[] endAtomIndexes, out string[] startAtomSymbols, out string[] endAtomSymbols, out int[] bondTypes, out string[] formulaAtomSymbols, out int[] formularAtomCounts)
        {
            GenerateConnectionTable(molefileContentAsLines, out startAtomIndexes, out endAtomIndexes, out startAtomSymbols, out endAtomSymbols, out bondTypes, out formulaAtomSymbols, out formularAtomCounts);
        }
    }
}
