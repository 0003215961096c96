/*
 * Holds one tree node with its name, type, URI, flags, byte-array map, parent link and children.
 */
using System;
using System.Collections.Generic;

namespace ELBETO.iDirector
{
    internal class RegNode
    {
        public string m_name;
        public NodeType m_type;
        public string m_uri;
        public UriType m_uriType;
        public bool IsRef
        {
            get
            {
                // True whenever m_uri is null or empty, so a node with a URI reports false.
                return String.IsNullOrEmpty(m_uri);
            }
        }
        public string m_category;
        public bool Special;
        public uint ID;
        public bool m_bDefault;
        internal Dictionary<uint, byte[]> Keys;
        public RegNode m_parent;
        public List<RegNode> m_children = new List<RegNode>();
        public string IconFile;
    }
}
