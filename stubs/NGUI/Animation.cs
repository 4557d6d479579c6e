// Stand-in for the NGUI UI library (not the real library): the NGUI.Animation namespace, which the
// game imports but takes nothing from.
namespace NGUI.Animation
{
    static class NamespaceMarker { }
}
