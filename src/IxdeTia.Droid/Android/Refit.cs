/*
 * Declares an internal attribute with public fields AllMembers and Conditional, which can be set
 * as named arguments when the attribute is applied to any of the listed targets. The
 * SuppressMessage entries silence analyzer rules about visible fields, nested types and attribute
 * usage for this type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace IxdeTia.Droid.RefitInternalGenerated {
[SuppressMessage ("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields"),
 SuppressMessage ("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32"),
 SuppressMessage ("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible"),
 SuppressMessage ("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
[AttributeUsage (AttributeTargets.Class |AttributeTargets.Constructor | AttributeTargets.Delegate |AttributeTargets.Enum | AttributeTargets.Event |AttributeTargets.Field | AttributeTargets.Interface |AttributeTargets.Method |AttributeTargets.Property | AttributeTargets.Struct)]
[SuppressMessage ("Microsoft.Design", "CA1018:MarkAttributesWithAttributeUsage"),
 ExcludeFromCodeCoverage]
internal sealed class PreserveAttribute : System.Attribute {
public bool AllMembers;
public bool Conditional;
}
}
