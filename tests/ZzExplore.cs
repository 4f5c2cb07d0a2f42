using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class RunZzExplore
{
	readonly ITestOutputHelper o;
	public RunZzExplore(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Explore()
	{
		Play.Start();
		Play.Do("wait 3");
		Ball b = Ball.instance;
		o.WriteLine("ball " + b.transform.position + " cam " + Camera.main.transform.position);
		Play.Do("swipe 360 300 360 700");
		for (int i = 0; i < 20; i++)
		{
			Play.Do("wait 1");
			var pats = UnityEngine.Object.FindObjectsOfType<Pattern>().Where(p => p.Pool).Select(p => p.name + "@" + p.transform.position.y);
			o.WriteLine(i + " ball " + b.transform.position + " cam " + Camera.main.transform.position.y + " h " + Play.Text("HeightText") + " alive " + GameManager.instance.isPlayerAlive + " inst " + Play.Find<PatternManager>().instatiatedPatterns + " pats " + string.Join(" ", pats));
			if (b.transform.position.y < Camera.main.transform.position.y) Play.Do("swipe 360 300 360 800");
		}
		o.WriteLine(Play.Output);
	}
}
