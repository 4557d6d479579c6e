namespace UnityEngine { public class Object {} }
namespace UnityEngine.Events { public delegate void UnityAction(); }
