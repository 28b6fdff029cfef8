/*
 * Fades a pooled particle renderer's "_TintColor" alpha and then returns the object to its pool.
 * On the first Update after spawning or Reset, a beginFade call is scheduled delayT seconds later
 * to set beginFlag. After that, alpha is lerped toward zero each frame. Once it drops to 0.00001
 * or below, the object goes back to the pool named for its clone name, or to key. Reset then
 * restores the starting alpha and flags, so the next use fades again.
 */
using UnityEngine;
using System.Collections.Generic;

public class delPar : MonoBehaviour {
	public string key;

	public float delayT;
	public float dT=0.1f;

	private Color color;
    private float gone;
    private float delGone;

	private Renderer body;

	private bool beginFlag;
	private bool loopFlag;

    private static Dictionary<string, int> ad;


    void Start () {
        body = GetComponent<Renderer>();
        // The starting colour is read once. Reset puts it back on the material each time the
        // object is returned to a pool.
        color = body.material.GetColor("_TintColor");

        gone = color.a;
        delGone = 0.00001f;

        beginFlag = false;
        loopFlag = true;
	}

    void Reset()
    {
        CancelInvoke();
        gone = color.a;
        beginFlag = false;
        loopFlag = true;
        body.material.SetColor("_TintColor", color);
    }

	void beginFade(){
		CancelInvoke ("beginFade");

		beginFlag = true;
	}
	void Update () {
		// loopFlag makes the delay timer start only once per use. Reset sets it true again for the
		// next spawn.
		if (loopFlag && !IsInvoking("beginFade")) {
			Invoke("beginFade",delayT);
			loopFlag=false;
		}

        if (gone > delGone && beginFlag)
        {
			// With dT 0.1, each frame removes a tenth of the remaining alpha (1, 0.9, 0.81, and so
			// on), so the fade speed depends on frame rate, not on elapsed time.
			gone = Mathf.Lerp(gone,0,dT);
            body.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, gone));
        }
        else
        {
            // The object is handed back only when it is active and its fade has started, which
            // stops a fresh, unfaded instance from being returned.
            if (gameObject.activeInHierarchy && beginFlag)
            {
				// The pool key is chosen by exact GameObject name, including the "(Clone)" suffix
				// that Instantiate appends, so renaming a prefab means updating its case here.
				switch (gameObject.name)
				{
					case "爆破粒子bulletDes(Clone)":
						objectPools.instance.delete ("par_bulletDes", gameObject); 
						Reset ();
						break;
					case "爆破粒子enemyDie(Clone)":
						objectPools.instance.delete ("diePar_blue", gameObject);
						Reset();
						break;
						
				case "爆破粒子enemyDie_red(Clone)":
						objectPools.instance.delete ("diePar_red", gameObject);
						Reset();
						break;
					case "爆破粒子enemyHurt_blue(Clone)":
						objectPools.instance.delete ("hurtPar_blue", gameObject);
						Reset();
						break;
					case "爆破粒子enemyHurt_red(Clone)":
						objectPools.instance.delete ("hurtPar_red", gameObject);
						Reset();
						break;
					case "爆破粒子playerHurt(Clone)":
						objectPools.instance.delete ("p_hurtPar",gameObject);
						Reset();
						break;
					case "循环粒子jump(Clone)":
						objectPools.instance.delete ("p_jumpPar", gameObject);
						Reset();
						break;
					case "parShieldDes(Clone)":
						objectPools.instance.delete ("par_shieldDes", gameObject);
						Reset();
						break;
					case "爆破粒子shield(Clone)":
                        objectPools.instance.delete("par_shieldHurt", gameObject);
						Reset();
                        break;
                    case "爆破粒子bulletDesRed(Clone)":
                        objectPools.instance.delete("par_redBulletDes", gameObject);
                        Reset();
                        break;
                    case "爆破粒子bulletDesGreen(Clone)":
                        objectPools.instance.delete("par_greenBulletDes", gameObject);
                        Reset();
                        break;
                    default:
                        // An object with an empty key is destroyed instead of pooled and skips
                        // Reset.
                        if (key == string.Empty)
                        {
                            Destroy(gameObject);
                            return;
                        }
                        objectPools.instance.delete(key, gameObject);
                        Reset();
                        break;
                      
                }
            }
         

        }

	}
}
