/// <summary>Widget depths (and names) shared by the popups with a hanging charm.</summary>
public enum ChallengeDepth
{
	Charm = 10,
}
