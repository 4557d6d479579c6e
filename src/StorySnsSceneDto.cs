/// <summary>
/// One story SNS page in the back history, with how far it was scrolled when left.
/// </summary>
public class StorySnsSceneDto
{
    public float ScrolledOffsetY { get; set; }
}
