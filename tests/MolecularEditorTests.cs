/*
 * Runs xunit tests against a container prepared as in the example program. They cover repeated
 * resolution of each interface giving one MolecularEditorPresenter, the connection table and
 * formula of a small molfile, consistency codes for a good and a cut-short molfile, the bitmap
 * header, and a compression round trip.
 */
#:package xunit.v3@3.2.2
#:project ../src/MolecularEditor.csproj
using BelneLia.LanroVex.Infrastructure;
using Unity;
using Xunit;

namespace BelneLia.LanroVex.MolecularEditor.Tests
{
    public class MolecularEditorTests
    {
        /// <summary>
        /// These are the molfile's lines. Index 3 declares 3 atoms and 2 bonds, the atoms are C, C,
        /// O, and the bonds are 1-2 of type 1 and 2-3 of type 2.
        /// </summary>
        static readonly string[] Acetaldehyde = "acetaldehyde\n\n\n  3  2\n    0.0000    0.0000    0.0000 C\n    1.2990    0.7500    0.0000 C\n    2.5981    0.0000    0.0000 O\n  1  2  1\n  2  3  2\nM  END".Split('\n');
        readonly UnityContainer _container = new UnityContainer();

        /// <summary>
        /// xunit builds a new instance for each test, so every test has its own container with the
        /// module initialized.
        /// </summary>
        public MolecularEditorTests()
        {
            _container.Resolve<MolecularEditorModule>().Initialize();
        }

        [Fact]
        public void ModuleRegistersOnePresenterPerInterface()
        {
            Assert.Same(Assert.IsType<MolecularEditorPresenter>(_container.Resolve<IMolecularEditorPresenter>()), _container.Resolve<IMolecularEditorPresenter>());
            Assert.Same(Assert.IsType<MolecularEditorPresenter>(_container.Resolve<IMoleculeDrawingProxy>()), _container.Resolve<IMoleculeDrawingProxy>());
            Assert.Throws<ArgumentNullException>(() => new MolecularEditorModule(null));
        }

        [Fact]
        public void ConnectionTableListsBondsAndFormula()
        {
            _container.Resolve<IMolecularEditorPresenter>().GenerateConnectionTable(Acetaldehyde, out var starts, out var ends, out var startSymbols, out var endSymbols, out var types, out var symbols, out var counts);
            // The expected values are starts 1,2, ends 2,3, types 1,2, then counts 2 and 1 for
            // carbon and oxygen.
            Assert.Equal([1, 2, 2, 3, 1, 2, 2, 1], starts.Concat(ends).Concat(types).Concat(counts));
            Assert.Equal(["C", "C", "C", "O", "C", "O"], startSymbols.Concat(endSymbols).Concat(symbols));
        }

        [Fact]
        public void CheckAndOpenTellGoodFromMalformed()
        {
            var proxy = _container.Resolve<IMoleculeDrawingProxy>();
            var name = "";
            Assert.Same(Acetaldehyde, proxy.OpenMolecularEditor(Acetaldehyde, false, ref name, out var consistency, out var changed));
            Assert.Equal(0, consistency);
            Assert.False(changed);
            // Eight lines drop the second bond line and M END, while the counts line still
            // declares two bonds.
            proxy.CheckMolecularEditor(Acetaldehyde.Take(8).ToArray(), out consistency);
            Assert.NotEqual(0, consistency);
        }

        [Fact]
        public void BitmapInSpecialSizeMarksTheMolecule()
        {
            var image = (byte[])_container.Resolve<IMolecularEditorPresenter>().CreateBitmapForMolefileInSpecialSize(Acetaldehyde, 40, 30);
            // The 13 bytes are the header lines P5, 40 30 and 255, each ending in a newline.
            Assert.Equal("P5\n40 30\n255\n"u8.ToArray(), image.Take(13));
            Assert.Contains((byte)0, image);
        }

        [Fact]
        public void ProxyCompressionRoundTrips()
        {
            var proxy = _container.Resolve<IMoleculeDrawingProxy>();
            var compressed = proxy.CompressText(Acetaldehyde[0]);
            Assert.NotEqual(Acetaldehyde[0], compressed);
            Assert.Equal(Acetaldehyde[0], proxy.DecompressText(compressed));
        }
    }
}
