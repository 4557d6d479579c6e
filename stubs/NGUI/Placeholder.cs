namespace NGUI.Animation { public class Placeholder {} }
