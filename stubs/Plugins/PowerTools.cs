// Stand-in for the PowerTools plug-in: the game only imports its namespace (no Timer here, it would clash with the game's own).
namespace PowerTools
{
	/// <summary>An assembly lists a namespace only through a type in it, so this keeps `using PowerTools;` valid.</summary>
	internal static class NamespaceMarker { }
}
