/*
 * Builds a fresh Unity container, initializes the module so both interfaces resolve, then checks
 * the molfile at the path in the first argument. Only a consistency of 0 leads to the bond list,
 * formula, bitmap file at the second argument's path, reopening and name round trip. The empty
 * editor opens either way.
 */
#:project ../src/MolecularEditor.csproj
// Loads the module as the Prism shell does, then runs the editor's jobs on a molfile.
using BelneLia.LanroVex.Infrastructure;
using BelneLia.LanroVex.MolecularEditor;
using Unity;

var container = new UnityContainer();
container.Resolve<MolecularEditorModule>().Initialize();
var presenter = container.Resolve<IMolecularEditorPresenter>();
var proxy = container.Resolve<IMoleculeDrawingProxy>();
var molecule = File.ReadAllLines(args[0]);
presenter.CheckMolecularEditor(molecule, out var consistency);
Console.WriteLine("Consistency: " + consistency);
if (consistency == 0)
{
    presenter.GenerateConnectionTable(molecule, out var starts, out var ends, out var startSymbols, out var endSymbols, out var types, out var symbols, out var counts);
    for (var i = 0; i < starts.Length; i++)
    {
        Console.WriteLine($"Bond {starts[i]} {startSymbols[i]} - {ends[i]} {endSymbols[i]}, type {types[i]}");
    }
    // Pairs each distinct symbol with its count, so symbols C, O with counts 2, 1 print as C2O1.
    Console.WriteLine("Formula: " + string.Concat(symbols.Zip(counts, (symbol, count) => symbol + count)));
    // The cast throws InvalidCastException unless the returned object is a byte array.
    File.WriteAllBytes(args[1], (byte[])presenter.CreateBitmapForMolefile(molecule));
    var name = molecule[0];
    presenter.OpenMolecularEditor(molecule, false, ref name, out consistency, out var changed);
    Console.WriteLine($"Changed: {changed}, name: {proxy.DecompressText(proxy.CompressText(molecule[0]))}");
}
presenter.SimplyOpenMolecularEditor();
