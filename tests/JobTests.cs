using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void Boot_loads_the_tables_and_opens_the_main_menu()
	{
		Game.Boot();
		Assert.Equal(Defines.MAIN_SCENE, Application.loadedLevel);
		DataManager data = DataManager.instance;
		Assert.Equal(8, data.m_ResearchList.Count);
		Assert.Equal(17, data.m_UpgradeList.Count);
		Assert.Equal(24, data.m_EventList.Count);
		Assert.Equal("737806", data.m_EarthStatus[0]);
		Assert.Equal("Launch Support", Game.Label("News"));
	}
}
