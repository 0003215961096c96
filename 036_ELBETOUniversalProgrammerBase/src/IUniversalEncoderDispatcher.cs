/*
 * Gives out an ArtemisSam and must be disposed after use.
 */
using System;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace ELBETO.UniversalProgrammer.Base
{
    public interface IUniversalEncoderDispatcher : IDisposable
    {
        ArtemisSam GetArtemisSam();
    }
}
