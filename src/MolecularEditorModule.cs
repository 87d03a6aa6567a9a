/*
 * Registers the molecular editor presenter with the Unity container when the module is
 * initialized, so that it can be resolved both as IMolecularEditorPresenter and as
 * IMoleculeDrawingProxy.
 */
using System;
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using BelneLia.LanroVex.Infrastructure;
using BelneLia.LanroVex.MolecularDrawing.Interop;
using BelneLia.LanroVex.MolecularDrawing.Helpers;
using System.Windows;
using BelneLia.LanroVex.MMControls;
using BelneLia.LanroVex.UnmanagedWrapper;

namespace BelneLia.LanroVex.MolecularEditor
{
    public class MolecularEditorModule : IModule
    {
        readonly IUnityContainer _unityContainer;

        /// <summary>
        /// Throws at construction time if the container is null, so Initialize can use it without
        /// checking.
        /// </summary>
        public MolecularEditorModule(IUnityContainer unityContainer)
        {
            if (unityContainer == null)
            {
                throw new ArgumentNullException("unityContainer");
            }

            _unityContainer = unityContainer;
        }

        public void Initialize()
        {
            // Each registration gets its own ContainerControlledLifetimeManager, so each interface
            // resolves to one shared instance per container.
            _unityContainer.RegisterType<IMolecularEditorPresenter, MolecularEditorPresenter>(new ContainerControlledLifetimeManager());
            _unityContainer.RegisterType<IMoleculeDrawingProxy, MolecularEditorPresenter>(new ContainerControlledLifetimeManager());
        }
    }
}
