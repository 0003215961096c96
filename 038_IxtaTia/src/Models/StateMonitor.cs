/*
 * Holds the product, bootstrapper and installer states, each guarded by its own lock and each
 * raising its own change event whenever it is set. BootstrapperStateChangedEventArgs, defined here
 * as well, carries the new bootstrapper state.
 */
using System;
using static IxtaTia.Defs;

namespace IxtaTia.Models
{
    public class StateMonitor
    {
        private InstallState _installerState;
        public event EventHandler<ProductStateChangedEventArgs> ProductStateChanged;
        public event EventHandler<BootstrapperStateChangedEventArgs> BootstrapperStateChanged;
        public event EventHandler<InstallerStateChangedEventArgs> InstallerStateChanged;

        private object _productStateLock = new object();
        private object _bootstrapperStateLock = new object();
        private object _installerStateLock = new object();

        /// <summary>
        /// These start as Unknown and Initializing; the installer state starts at the enum default,
        /// which is also Initializing.
        /// </summary>
        private ProductState _productState = ProductState.Unknown;
        private BootstrapperState _bootstrapperState = BootstrapperState.Initializing;

        public ProductState ProductState
        {
            get
            {
                lock (_productStateLock)
                {
                    return _productState;
                }
            }
            // The event fires on every set, even when the value is unchanged, and handlers run
            // synchronously inside the lock, so other threads reading ProductState wait until the
            // handlers return.
            set
            {
                lock (_productStateLock)
                {
                    _productState = value;
                    ProductStateChanged?.Invoke(this, new ProductStateChangedEventArgs(_productState));
                }
            }
        }

        public BootstrapperState BootstrapperState
        {
            get
            {
                lock (_bootstrapperStateLock)
                {
                    return _bootstrapperState;
                }
            }
            // Monitor locks are reentrant, so a handler may read this property on the same thread;
            // a handler that waits on another thread reading it would block.
            set
            {
                lock (_bootstrapperStateLock)
                {
                    _bootstrapperState = value;
                    BootstrapperStateChanged?.Invoke(this, new BootstrapperStateChangedEventArgs(_bootstrapperState));
                }
            }
        }

        public InstallState InstallerState
        {
            get
            {
                lock (_installerStateLock)
                {
                    return _installerState;
                }
            }
            set
            {
                lock (_installerStateLock)
                {
                    _installerState = value;
                    InstallerStateChanged?.Invoke(this, new InstallerStateChangedEventArgs(_installerState));
                }
            }
        }
    }

    public class BootstrapperStateChangedEventArgs : EventArgs
    {
        public BootstrapperStateChangedEventArgs(BootstrapperState state)
        {
            State = state;
        }

        public BootstrapperState State { get; }
    }
}
