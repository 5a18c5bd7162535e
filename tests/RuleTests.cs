/*
 * Checks two parsing helpers directly, without starting the form: cutting a quoted name out of an
 * event line, and reading an hours:minutes span.
 */
using System;
using IxdaVan;
using NugLib;
using Xunit;

public class RuleTests
{
	[Fact]
	public void GetBetweenReturnsTheQuotedNameAndCutsItWithItsQuotes()
	{
		string z = "+= \"Call Bob\" 0:30";
		Assert.Equal("Call Bob", NLTexts.GetBetween(ref z, "\"", "\"", false, true));
		// Removing the quoted name together with both quotes leaves the spaces on either side of
		// it, so the rest keeps a double space.
		Assert.Equal("+=  0:30", z);

		string bez = "+= 0:30";
		Assert.Equal(string.Empty, NLTexts.GetBetween(ref bez, "\"", "\"", false, true));
		Assert.Equal("+= 0:30", bez);
	}

	[Fact]
	public void GetTimeSpanReadsMinutesLongHoursAndFallsBackToADay()
	{
		Assert.Equal(TimeSpan.FromMinutes(90), App.GetTimeSpan("1:30"));
		Assert.Equal(TimeSpan.FromHours(48), App.GetTimeSpan("48:00"));
		// A span whose hour part does not parse gives one day.
		Assert.Equal(TimeSpan.FromHours(24), App.GetTimeSpan("x:00"));
	}
}
