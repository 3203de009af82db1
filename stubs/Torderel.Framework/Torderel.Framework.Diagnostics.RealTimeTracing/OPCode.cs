// Stand-in for Torderel.Framework (real-time tracing): an operation code, the tuple of domain,
// application, component, module, number and tags that names one traced operation.
using System;

namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public sealed class OPCode : IEquatable<OPCode>
    {
        public static readonly OPCode None = new OPCode(OPDomain.None, 0, 0, 0, 0, OPCodeTags.None);

        public OPCode(OPDomain domain, int application, int component, int module, int code, OPCodeTags tags = OPCodeTags.None)
        {
            Domain = domain;
            Application = application;
            Component = component;
            Module = module;
            Code = code;
            Tags = tags;
        }

        public OPDomain Domain { get; }
        public int Application { get; }
        public int Component { get; }
        public int Module { get; }
        public int Code { get; }
        public OPCodeTags Tags { get; }

        public bool Equals(OPCode other)
        {
            return other != null && Domain == other.Domain && Application == other.Application && Component == other.Component
                   && Module == other.Module && Code == other.Code;
        }

        public override bool Equals(object obj) { return Equals(obj as OPCode); }

        public override int GetHashCode() { return ToString().GetHashCode(); }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}.{4}", Domain, Application, Component, Module, Code);
        }

        /// <summary>Codes the framework itself writes about the running process.</summary>
        public static class General
        {
            public static readonly OPCode AppId = new OPCode(OPDomain.None, 0, 0, 1, 1);
            public static readonly OPCode AppName = new OPCode(OPDomain.None, 0, 0, 1, 2);
            public static readonly OPCode AppVersion = new OPCode(OPDomain.None, 0, 0, 1, 3);
            public static readonly OPCode ExeFile = new OPCode(OPDomain.None, 0, 0, 1, 4);
            public static readonly OPCode ExeFileVersion = new OPCode(OPDomain.None, 0, 0, 1, 5);
        }
    }
}
