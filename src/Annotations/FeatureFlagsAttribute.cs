namespace Annotations {
    using System;
    using System.Runtime.InteropServices;

/// <summary>
/// Each target may carry this attribute more than once, and derived types do not inherit it.
/// Reflection builds a new instance on each read, and every construction calls
/// Host.AppInitializer.Initialize before setting all three flags to true. The flags have setter
/// methods rather than properties, so a usage cannot set them as named arguments, and values read
/// back start as true.
/// </summary>
[ComVisible(true)][AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false )]
internal sealed class FeatureFlagsAttribute : Attribute { bool enabled; bool strictMode; bool verbose; public bool IsEnabled(){return enabled;}public void SetEnabled(bool value){enabled = value;}public bool IsStrictMode(){return strictMode;}public void SetStrictMode(bool value){strictMode = value;}public bool IsVerbose(){return verbose;}public void SetVerbose(bool value){verbose = value;}public FeatureFlagsAttribute(){Host.AppInitializer.Initialize();enabled = true;strictMode = true;verbose = true;}} }
