using System;

namespace ELBETO.UniversalProgrammer.Base
{
    public class DispatcherFactory
    {
        /// <summary>
        /// The single-argument overload always builds the Tortenix 5427 dispatcher.
        /// </summary>
        public static IUniversalEncoderDispatcher BuildDispatcher(string readerName)
        {
            return BuildTortenix5427Dispatcher(readerName);
        }

        public static IUniversalEncoderDispatcher BuildDispatcher(DispatcherType type, string readerName)
        {
            switch (type)
            {
                case DispatcherType.Tortenix5427:
                    return BuildTortenix5427Dispatcher(readerName);
                default:
                    // Tortenix5427 is the only supported type. Any other value throws.
                    throw new NotSupportedException();
            }
        }

        public static IUniversalEncoderDispatcher BuildTortenix5427Dispatcher(string readerName)
        {
            // Tortenix 5427 readers are served by GPDispatcher.
            return new GPDispatcher(readerName);
        }
    }
}
