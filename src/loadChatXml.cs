/*
 * Loads the dialog events from e.xml in StreamingAssets into the static Events.instance with
 * XmlSerializer. The static flag stops later Awake calls in the same run, such as after a scene
 * reload, from loading it again. On an exception the message is written to System.Console and flag
 * stays true, so the next Awake tries again.
 */
using UnityEngine;

using System.Xml.Serialization;
using System.Xml;
using System.IO;

public class loadChatXml : MonoBehaviour {
    public static bool flag = true;
    void Awake()
    {
        if (flag)
        {
            try
            {
                string path = Application.streamingAssetsPath;
                string filename = "e.xml";
                XmlSerializer xs = new XmlSerializer(typeof(Events));
                using FileStream fs = new FileStream(Path.Combine(path, filename), FileMode.Open);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                Events.instance = (Events)xs.Deserialize(XmlReader.Create(fs, settings));
                fs.Close();
                flag = false;
                Debug.Log("载入对话文件");
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }       
            
        
    }
}
