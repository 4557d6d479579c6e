/// <summary>
/// What a point reward gives: a card, an item, or a story that the reward releases.
/// </summary>
public enum PointBonusType
{
    Card = 1,
    Item = 2,
    Story = 3,
}
