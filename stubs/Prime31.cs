// Stand-in for the Prime31 plug-ins namespace that Gameplay.cs imports; nothing of it is used.
namespace Prime31
{
}
