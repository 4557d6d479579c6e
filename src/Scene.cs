using LANNEZO.Core;

/// <summary>
/// The game's scenes; Scene.X.Move() leaves the current scene for X. Scenes whose screens are not
/// part of this project load empty.
/// </summary>
public static class Scene
{
    public static readonly IVFScene EventMypage = new EventMypageScene();
    public static readonly IVFScene EventRanking = new EventRankingScene();
    public static readonly AbstractVFScene EventBattleOffer = new EventBattleOfferScene();
    public static readonly IVFScene EventRoutine = new EmptyScene();
    public static readonly IVFScene MyPartner = new EmptyScene();
    public static readonly IVFScene MyPage = new EmptyScene();
    public static readonly IVFScene StorySns = new EmptyScene();
    public static readonly IVFScene Story = new EmptyScene();

    class EmptyScene : AbstractVFScene
    {
        public override System.Collections.Generic.IList<IVFPanelBuilder> PanelList { get { return new IVFPanelBuilder[0]; } }
    }
}

/// <summary>
/// A scene of the story part of the game.
/// </summary>
public abstract class AbstractStoryScene : AbstractVFScene
{
}
