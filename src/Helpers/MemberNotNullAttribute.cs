// Polyfill: net48 lacks this attribute, which ReactiveUI.SourceGenerators' generated code uses.
namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>
    /// Same namespace, targets and AllowMultiple as the framework attribute, so generated code
    /// binds to it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    internal sealed class MemberNotNullAttribute : Attribute
    {
        public MemberNotNullAttribute(params string[] members) => Members = members;

        public string[] Members { get; }
    }
}
