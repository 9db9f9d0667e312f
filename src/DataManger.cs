/*
 * Provides game data from two sources: motorbike and scene settings read from XML text assets
 * under Resources/GameConfig, and the saved player record. One shared instance is created lazily
 * under a lock, and creating it also runs GetPlayerInfo once. Each config lookup loads and parses
 * the XML again, so nothing is cached between calls.
 */
using UnityEngine;
using System.Xml;

public class DataManger
{
    #region 单例对象

    private static DataManger instance = null;
    private static readonly object syncRoot = new object();

    public static DataManger GetInstance()
    {
        // The lock makes the null check and the creation one step, so callers arriving together on
        // first use share one instance.
        lock (syncRoot)
        {
            if (instance == null)
            {
                instance = new DataManger();
                instance.GetPlayerInfo();
            }
        }
        return instance;
    }

    #endregion

    #region 游戏配置数据

    /// <summary>
    /// 获取摩托车的属性
    /// </summary>
    /// <returns></returns>
    public MotoModel GetMotoAttribute(int index)
    {
        MotoModel model = new MotoModel();
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        TextAsset text = Resources.Load("GameConfig/Moto") as TextAsset;
        xml.LoadXml(text.text);
        XmlNode nodeMotos = xml.SelectSingleNode("Motos");
        // The element name is built from the index: index 2 selects Moto2 under the Motos root, so
        // the index must match an existing element.
        XmlElement elementMoto = (XmlElement)nodeMotos.SelectSingleNode("Moto" + index);

        if (elementMoto.HasAttribute("unlockCoins"))
            model.unlockCoins = int.Parse(elementMoto.GetAttribute("unlockCoins"));
        else
            model.unlockCoins = 0;

        if (elementMoto.HasAttribute("scoreBonus"))
            model.scoreBonus = float.Parse(elementMoto.GetAttribute("scoreBonus"), System.Globalization.CultureInfo.InvariantCulture);
        else
            model.scoreBonus = 0.0f;

        if (elementMoto.HasAttribute("coinsBonus"))
            model.coinsBonus = float.Parse(elementMoto.GetAttribute("coinsBonus"), System.Globalization.CultureInfo.InvariantCulture);
        else
            model.coinsBonus = 0.0f;

        return model;
    }

    public SceneModel GetSceneAttribute(int index)
    {
        SceneModel model = new SceneModel();
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        TextAsset text = Resources.Load("GameConfig/Scene") as TextAsset;
        xml.LoadXml(text.text);
        XmlNode nodeScenes = xml.SelectSingleNode("Scenes");
        // Uses the same naming as motos: index 0 selects Scene0; a missing attribute falls back to
        // a placeholder name or unlock level 0.
        XmlElement elementScene = (XmlElement)nodeScenes.SelectSingleNode("Scene" + index);

        if (elementScene.HasAttribute("name"))
            model.name = elementScene.GetAttribute("name");
        else
            model.name = "?????";

        if (elementScene.HasAttribute("unlockLv"))
            model.unlockLv = int.Parse(elementScene.GetAttribute("unlockLv"));
        else
            model.unlockLv = 0;

        return model;
    }

    #endregion

    #region 游戏缓存数据

    /// <summary>
    /// 获取人物存盘数据
    /// </summary>
    /// <returns></returns>
    public PlayerModel GetPlayerInfo()
    {
        PlayerModel model = new PlayerModel();

        //数据迁移处理
        if (PlayerPrefs.HasKey("Player"))
        {
            model = GameData.GetObj<PlayerModel>("Player");
            return model;
        }
        else
        {
           model = OldDataTransplant.GetInstance().GetPlayerModel();
        }
        return model;
    }

    #endregion
}
