/*
 * Colors an enemy's light and eye material by the enemy's standby mode. Mode 1 restores the quiet
 * colors and starting intensity. Mode 2 turns yellow. Mode 3 turns red only while the sight can
 * shoot the player, and yellow otherwise. Other modes leave the last colors in place.
 */
using UnityEngine;

public class lightColor : MonoBehaviour
{
    public Light light;
    float originIntensity;
    public float notseePutOff;
    public _EnemyMode mode;
    public _EnemySight eye;
    protected Material eyeColor2;
    protected Color c_quietEye;
    protected Color c_quietLight;
    public GameObject confusionUI;

    // Use this for initialization

    public virtual void Awake()
    {
        // Takes the renderer's third material as the eye, so the renderer needs at least three
        // materials. The quiet colors default to blue here.
        eyeColor2 = GetComponent<Renderer>().materials[2];
        eye = GetComponent<enemy_EyeSight>();
        c_quietEye = Color.blue;
        c_quietLight = Color.blue;
    }

    void Start()
    {
        light = GetComponent<Light>();
        // The intensity is read in Start, after Awake. It is the value mode 1 restores after
        // yellow or red set it to 7 or 8.
        originIntensity = light.intensity;
    }

    void yellow()
    {
        light.color = Color.yellow;
        //颜色很重要
        light.intensity = 7;
        eyeColor2.SetColor("_EmissionColor", Color.yellow);
        eyeColor2.SetColor("_DiffuseColor", Color.yellow);
        eyeColor2.SetFloat("_EmissionGain", 0.9f);
    }

    public void shutDownLight()
    {
        light.intensity = 0;
    }

    // Update is called once per frame
    void Update()
    {
        switch (mode.standByMode)
        {
            case 1:
                CancelInvoke("yellow");
                light.color = c_quietLight;
                light.intensity = originIntensity;
                eyeColor2.SetColor("_EmissionColor", c_quietEye);
                eyeColor2.SetColor("_DiffuseColor", c_quietEye);
                eyeColor2.SetFloat("_EmissionGain", 1f);
                break;
            case 2:
                CancelInvoke("yellow");
                yellow();
                break;
            case 3:
                if (!eye.CanShootPlayer(transform))
                {
                    yellow();
                }
                else
                {
                    CancelInvoke("yellow");
                    light.color = Color.red;
                    //颜色很重要
                    light.intensity = 8;
                    eyeColor2.SetColor("_EmissionColor", Color.red);
                    eyeColor2.SetColor("_DiffuseColor", Color.red);
                    eyeColor2.SetFloat("_EmissionGain", 1f);
                }
                break;
            default:
                break;
        }
    }
}
