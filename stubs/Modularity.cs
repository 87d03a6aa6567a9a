// Stand-in for Prism 2's module contract, which no registry serves.
namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
