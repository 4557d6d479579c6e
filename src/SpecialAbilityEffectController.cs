using UnityEngine;

/// <summary>
/// The glow behind a card's special ability mark: mode 1 for event points up, 2 for offers up,
/// drawn at the given depth (under the mark).
/// </summary>
public class SpecialAbilityEffectController : MonoBehaviour
{
	[SerializeField] private UISprite pointUpEffect;
	[SerializeField] private UISprite offerUpEffect;

	public void Init(int mode, int depth)
	{
		pointUpEffect.gameObject.SetActive(mode == 1);
		offerUpEffect.gameObject.SetActive(mode == 2);
		pointUpEffect.depth = depth;
		offerUpEffect.depth = depth;
	}
}
