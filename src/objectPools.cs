/*
 * Reuses objects per string key. create pops an inactive one from that key's stack, or
 * instantiates the given prefab when the stack is empty. delete deactivates an object and pushes
 * it back. A second objectPools destroys its own object.
 */
using System.Collections.Generic;
using UnityEngine;

public class objectPools :MonoBehaviour
{
    public static objectPools instance;
    Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();

    void Awake()
    {
        if(instance!=null){
            Destroy(gameObject);
        }
        else
        {
            instance=this;
        }
    }

    public void delete(string type, GameObject g)
    {
        g.SetActive(false);
        // delete needs create to have run for the same type first; otherwise the dictionary lookup
        // throws.
        pools[type].Push(g);
    }

    public GameObject create(string type,GameObject g,Vector3 position,Quaternion qua)
    {
        if(pools.ContainsKey(type)){
            if(pools[type].Count>0){
                g = pools[type].Pop();
                g.transform.position = position;
                g.transform.rotation = qua;
                g.SetActive(true);
            }
            else
            {
                g = Instantiate(g, position, qua);
            }
        }
        else
        {
            pools.Add(type, new Stack<GameObject>());
            g = Instantiate(g, position, qua);
        }
        return g;
    }
}
