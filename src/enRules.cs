namespace IxdaVan
{
	/// <summary>
	/// Druhy pravidel scriptu (RuleItem.RuleId), viz LibCompile
	/// </summary>
	public enum enRules
	{
		BetwenText,
		FromText,
		BetwenText2End,
		SetEvent
	}
}
