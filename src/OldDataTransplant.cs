/*
 * Builds a PlayerModel from an older moto.xml save in the persistent data path and stores it with
 * GameData.Save under the key Player. The highest score among the UserData entries and the total
 * play time decide which bikes and scenes start unlocked. Without the file, a fresh default model
 * is saved instead. GetInstance lazily creates one shared instance. GetPlayerModel returns null in
 * both cases, so callers get the result only through the saved data.
 */
using System.IO;
using System.Xml;
using LitJson;
using Solmezo;
using UnityEngine;


public class OldDataTransplant
{

	private string fileLocation = Application.persistentDataPath;
	private string fileName = "moto.xml";
	private string fileStatusName = "moto_status.xml";

	public OldDataTransplant ()
	{
	}
	
	private static OldDataTransplant instance = null;
	private static readonly object syncRoot = new object();
	
	public static OldDataTransplant GetInstance()
	{
		// The null check sits inside the lock so concurrent first calls create only one instance.
		lock (syncRoot)
		{
			if (instance == null)
			{
				instance = new OldDataTransplant();
			}
		}
		return instance;
	}

	public PlayerModel GetPlayerModel()
	{
		//读取文件中的xml数据
		if(File.Exists(fileLocation + "/" + fileName))
		{
			PlayerModel playerModel = new PlayerModel();
			// Each '#'-terminated flag is one bike (seven) or one scene (five), with 1 meaning
			// unlocked; these defaults open only the first of each.
			playerModel.unlockMoto = "1#0#0#0#0#0#0#";
			playerModel.unlockScene = "1#0#0#0#0#";
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(fileLocation+"/"+fileName);

			//获取所有节点
			XmlNode root=xmlDoc.SelectSingleNode("DataList");  
			XmlNode nodeList =root.SelectSingleNode("userDataList");  
			XmlNodeList xmlUserList = nodeList.SelectNodes("UserData");
			
			int highestScore = 0;
			string name = string.Empty;
			for( int i = 0; i < xmlUserList.Count; i++)
			{
				XmlElement userElement = (XmlElement) xmlUserList[i];
				XmlNodeList userEl = userElement.ChildNodes;
				// Child 0 is read as the name and child 1 as the score. Only a strictly higher
				// score replaces the best, so on a tie the earlier name is kept, and with no
				// entries the name stays empty and the score 0.
				if(highestScore < int.Parse(userEl.Item(1).InnerText)){
					name = userEl.Item(0).InnerText;
					highestScore = int.Parse(userEl.Item(1).InnerText);
				}
			}

			float runTime = float.Parse(root.SelectSingleNode("playTime").InnerText);
			// Converts seconds to hours: 108000 stored seconds give 30, enough for the first tier.
			runTime /= 60 * 60;  //计算时间，旧版本中储存的是秒数

			#region 这部分根据最大分数或者游戏时间判断解锁, 当时的第一个分数判断是基础，里程碑
			// The tiers run in rising order and each later match overwrites both unlock strings,
			// so the highest tier reached wins. If no tier matches, the fresh defaults set above stay:
			// only the first bike and the first scene are open.
			if(runTime >= 30 || highestScore >= 10000)
			{
				if(runTime >= 50 || highestScore >= 18000)
				{
					playerModel.unlockScene = "1#1#0#0#0#";
				}
				else
				{
					playerModel.unlockScene = "1#0#0#0#0#";
				}
				
				playerModel.unlockMoto = "1#1#0#0#0#0#0#";
			}
			
			if(runTime >= 80 || highestScore >= 20000)
			{
				
				if(runTime >= 100 || highestScore >= 25000)
				{
					playerModel.unlockScene = "1#1#1#0#0#";
				}
				else
				{
					playerModel.unlockScene = "1#1#0#0#0#";
				}
				
				playerModel.unlockMoto = "1#1#1#0#0#0#0#";
			}
			
			if(runTime >= 180 || highestScore >= 28000)
			{
				
				if(runTime >= 200 || highestScore >= 35000)
				{
					playerModel.unlockScene = "1#1#1#1#0#";
				}
				else
				{
					playerModel.unlockScene = "1#1#1#0#0#";
				}
				
				playerModel.unlockMoto = "1#1#1#1#0#0#0#";
			}
			
			if(runTime >= 280 || highestScore >= 50000)
			{
			
				if(runTime >= 300 || highestScore >= 50000)
				{
					playerModel.unlockScene = "1#1#1#1#1#";
				}
				
				playerModel.unlockMoto = "1#1#1#1#1#0#0#";
			}

			if(runTime >= 380 || highestScore >= 60000)
			{
				playerModel.unlockMoto = "1#1#1#1#1#1#0#";
			}

			if(runTime >= 500 || highestScore >= 80000)
			{
				playerModel.unlockMoto = "1#1#1#1#1#1#1#";
			}
			#endregion

			// Only the best score and the name carry over; the other counters restart from zero at
			// level 1.
			playerModel.bestSocre = highestScore;
			playerModel.name = name;
			playerModel.score = 0;
			playerModel.totalCoins = 0;
			playerModel.playerExp = 0;
			playerModel.playerTotalExp = 0;
			playerModel.playerLevel = 1;
			
			GameData.Save<PlayerModel>("Player",playerModel);
		}
		else
		{
			PlayerModel playerModel = new PlayerModel();
			playerModel.name = "Player";
			playerModel.score = 0;
			playerModel.bestSocre = 0;
			playerModel.coins = 0;
			playerModel.totalCoins = 0;
			playerModel.playerExp = 0;
			playerModel.playerTotalExp = 0;
			playerModel.playerLevel = 1;
			playerModel.unlockMoto = "1#0#0#0#0#0#0#";
			playerModel.unlockScene = "1#0#0#0#0#";
			
			GameData.Save<PlayerModel>("Player",playerModel);
		}


		return null;
	}


}
