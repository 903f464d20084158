/*
 * Feeds help and status text set in the Inspector into SampleUI during SampleBase's start
 * sequence.
 */
using UnityEngine;

public class BasicSample : SampleBase
{
	public string helpText = "Help text here";
	public string statusText = string.Empty;

	protected override string GetHelpText()
	{
		return helpText;
	}

	protected override void Start()
	{
		base.Start();
		UI.StatusText = statusText;
	}
}
