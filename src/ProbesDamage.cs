/*
 * Deals a fixed damage to Enemy- or Player-tagged objects that collide with this object, then
 * plays a Drum explosion or a WoodBox breaking swap of its children; a 2 s cooldown keeps one
 * contact from hitting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProbesDamage : MonoBehaviour
{
    private GameObject Player;
    public GameObject Explosion;

    private bool isCollision = false;

    public float damage = 5.0f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
   
    void OnCollisionEnter(Collision collision) {

        if ((collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Player") && !isCollision)
        {
            isCollision = true;
            print("Collision enter with player ");

            // The hit object must carry a HealthScript, since GetComponent returns null otherwise
            // and this call would throw.
            collision.gameObject.GetComponent<HealthScript>().Damage(damage);

            if (this.gameObject.tag == "Drum")
            {
                Explosion.SetActive(true);
            }
            else if (this.gameObject.tag == "WoodBox") {

                StartCoroutine(BoX_BreakingEffect());
                StartCoroutine(Disable_Box_piece());
            }

            StartCoroutine(CollisionEnable());
        }



    }
    /// <summary>
    /// 0.2 s after impact, child 1 is hidden and child 0 shown; Disable_Box_piece hides child 0
    /// again after 7 s.
    /// </summary>
    IEnumerator BoX_BreakingEffect()
    {
        yield return new WaitForSeconds(0.2f);

        this.transform.GetChild(1).gameObject.SetActive(false);
        this.transform.GetChild(0).gameObject.SetActive(true);
        StopCoroutine(BoX_BreakingEffect());
    }
    IEnumerator HideGameObject()
    {
        yield return new WaitForSeconds(3f);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Clears isCollision after 2 s, so contacts in that window are ignored.
    /// </summary>
    IEnumerator CollisionEnable()
    {
        yield return new WaitForSeconds(2f);
        isCollision = false;
        StopCoroutine(CollisionEnable());
    }
    IEnumerator Disable_Box_piece()
    {
        yield return new WaitForSeconds(7f);
        this.transform.GetChild(0).gameObject.SetActive(false);
        StopCoroutine(Disable_Box_piece());
    }
}
