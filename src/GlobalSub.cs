namespace ELVELIA
{
	/// <summary>
	/// Target of the using static in frmCostAppHome.StringsAndPages.cs; it has no members of its own.
	/// </summary>
	public static class GlobalSub
	{
	}
}
