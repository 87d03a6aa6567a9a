using System;
using System.Linq;
using System.Text;
using BelneLia.LanroVex.Infrastructure;
using Unity;
using Xunit;

namespace BelneLia.LanroVex.MolecularEditor.Tests
{
    public class MolecularEditorTests
    {
        static readonly string[] Acetaldehyde = "acetaldehyde\n\n\n  3  2\n    0.0000    0.0000    0.0000 C\n    1.2990    0.7500    0.0000 C\n    2.5981    0.0000    0.0000 O\n  1  2  1\n  2  3  2\nM  END".Split('\n');

        static UnityContainer LoadModule()
        {
            var container = new UnityContainer();
            container.Resolve<MolecularEditorModule>().Initialize();
            return container;
        }

        [Fact]
        public void ModuleRegistersOnePresenterPerInterface()
        {
            var container = LoadModule();
            Assert.Same(Assert.IsType<MolecularEditorPresenter>(container.Resolve<IMolecularEditorPresenter>()), container.Resolve<IMolecularEditorPresenter>());
            Assert.Same(Assert.IsType<MolecularEditorPresenter>(container.Resolve<IMoleculeDrawingProxy>()), container.Resolve<IMoleculeDrawingProxy>());
            Assert.Equal("unityContainer", Assert.Throws<ArgumentNullException>(() => new MolecularEditorModule(null)).ParamName);
        }

        [Fact]
        public void ConnectionTableListsBondsAndFormula()
        {
            LoadModule().Resolve<IMolecularEditorPresenter>().GenerateConnectionTable(Acetaldehyde, out var starts, out var ends, out var startSymbols, out var endSymbols, out var types, out var symbols, out var counts);
            Assert.Equal(new[] { 1, 2 }, starts);
            Assert.Equal(new[] { 2, 3 }, ends);
            Assert.Equal(new[] { "C", "C" }, startSymbols);
            Assert.Equal(new[] { "C", "O" }, endSymbols);
            Assert.Equal(new[] { 1, 2 }, types);
            Assert.Equal(new[] { "C", "O" }, symbols);
            Assert.Equal(new[] { 2, 1 }, counts);
        }

        [Fact]
        public void CheckAndOpenTellGoodFromMalformed()
        {
            var proxy = LoadModule().Resolve<IMoleculeDrawingProxy>();
            var name = "";
            Assert.Same(Acetaldehyde, proxy.OpenMolecularEditor(Acetaldehyde, false, ref name, out var consistency, out var changed));
            Assert.Equal(0, consistency);
            Assert.False(changed);
            proxy.CheckMolecularEditor(Acetaldehyde.Select(line => line.Replace("  2  3  2", "  2  4  2")).ToArray(), out consistency);
            Assert.NotEqual(0, consistency);
        }

        [Fact]
        public void BitmapInSpecialSizeDrawsTheBonds()
        {
            var presenter = LoadModule().Resolve<IMolecularEditorPresenter>();
            var image = (byte[])presenter.CreateBitmapForMolefileInSpecialSize(Acetaldehyde, 40, 30);
            Assert.Equal("P5\n40 30\n255\n", Encoding.ASCII.GetString(image, 0, 13));
            Assert.Contains((byte)0, image);
            var oxygenMoved = Acetaldehyde.Select(line => line.Replace("2.5981", "1.2990")).ToArray();
            Assert.NotEqual(image, presenter.CreateBitmapForMolefileInSpecialSize(oxygenMoved, 40, 30));
        }

        [Fact]
        public void ProxyCompressionRoundTrips()
        {
            var proxy = LoadModule().Resolve<IMoleculeDrawingProxy>();
            var text = string.Join("\n", Acetaldehyde);
            var compressed = proxy.CompressText(text);
            Assert.True(compressed.Length < text.Length);
            Assert.Equal(text, proxy.DecompressText(compressed));
        }
    }
}
