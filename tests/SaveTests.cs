/*
 * Tests of the save data from an emptied save folder: the player record built or migrated on the
 * first home page load, the defaults and round trips of the GameStatus options, and some bike and
 * road values read through DataManger.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Theory]
    [InlineData(null, "Player", 0, "1#0#0#0#0#0#0#", "1#0#0#0#0#")]
    [InlineData(19000, "Ann", 19000, "1#1#0#0#0#0#0#", "1#1#0#0#0#")]
    [InlineData(500, "Ann", 500, "1#0#0#0#0#0#0#", "1#0#0#0#0#")]
    public void FirstStartMakesAFreshSaveOrMigratesTheOldOne(int? oldScore, string name, int best, string motos, string scenes)
    {
        Driver.Reset();
        if (oldScore != null)
        {
            // The old-format moto.xml holds Bob at 10 and Ann at oldScore; Ann scores higher in
            // both rows that use it, and the migrated record takes her name and score as best.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "moto.xml"), "<DataList><userDataList>"
                + "<UserData><name>Bob</name><score>10</score></UserData><UserData><name>Ann</name><score>" + oldScore + "</score></UserData>"
                + "</userDataList><playTime>3600</playTime></DataList>");
        }
        PlayerLoop.Load("HomePage");
        PlayerModel player = DataManger.GetInstance().GetPlayerInfo();
        // 19000 also opens bike 2 and road 2 while 500 opens neither, and the level stays 1 in
        // every row.
        Assert.Equal((name, best, motos, scenes, 1), (player.name, player.bestSocre, player.unlockMoto, player.unlockScene, player.playerLevel));
        Driver.Do("click SelectMoto", "click Back", "click SelectRoad");
        Assert.Equal("City", Driver.Text("SceneName"));
    }

    [Fact]
    public void GameStatusKeepsTheOptionsWithTheirDefaults()
    {
        Driver.Reset();
        Assert.Equal((true, true, true, false, 0, 0), (GameStatus.GetSoundStatus(), GameStatus.GetVibrateStatus(),
            GameStatus.GetVisualAngleStatus(), GameStatus.GetJoystickStatus(), GameStatus.GetCurrentMoto(), GameStatus.GetCurrentScene()));
        GameStatus.SetSoundStatus("False");
        GameStatus.SetVibrateStatus("False");
        GameStatus.SetVisualAngleStatus("False");
        GameStatus.SetJoystickStatus("True");
        GameStatus.SetCurrentMoto(6);
        GameStatus.SetCurrentScene(4);
        Assert.Equal((false, false, false, true, 6, 4), (GameStatus.GetSoundStatus(), GameStatus.GetVibrateStatus(),
            GameStatus.GetVisualAngleStatus(), GameStatus.GetJoystickStatus(), GameStatus.GetCurrentMoto(), GameStatus.GetCurrentScene()));
    }

    [Fact]
    public void ConfigGivesSevenBikesAndFiveRoads()
    {
        Driver.Reset();
        DataManger data = DataManger.GetInstance();
        // Bike 1 is free with no bonus; bike 7 costs 50000 and adds 60% score and 30% coins. Bikes
        // and roads are numbered from 1 here, unlike GameStatus's current road index, which counts
        // from 0.
        Assert.Equal((0, 0f), (data.GetMotoAttribute(1).unlockCoins, data.GetMotoAttribute(1).scoreBonus));
        Assert.Equal((50000, 0.6f, 0.3f), (data.GetMotoAttribute(7).unlockCoins, data.GetMotoAttribute(7).scoreBonus, data.GetMotoAttribute(7).coinsBonus));
        Assert.Equal(("City", 1), (data.GetSceneAttribute(1).name, data.GetSceneAttribute(1).unlockLv));
        Assert.Equal(("Night", 15), (data.GetSceneAttribute(5).name, data.GetSceneAttribute(5).unlockLv));
    }
}
