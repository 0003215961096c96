/*
 * Immutable record of a related bundle reported by the WiX bootstrapper engine: its version, how
 * it relates to this bundle, and the operation planned for it.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.Models
{
    public class RelatedBundle
    {
        public RelatedBundle(Version version, RelationType relation, RelatedOperation operation)
        {
            Version = version;
            Relation = relation;
            Operation = operation;
        }

        public Version Version { get; }
        public RelationType Relation { get; }
        public RelatedOperation Operation { get; }
    }
}
