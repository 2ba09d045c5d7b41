using UnityEngine;

public class levelContainer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RefreshLevelIntractability()
    {
        // Needs at least totalEpisodeLevel children, each with a LevelButtonController, in level
        // order.
        for (int i = 0; i < Constant.totalEpisodeLevel; i++)
        {
            this.transform.GetChild(i).gameObject.GetComponent<LevelButtonController>().refreshLevel();
        }
    }
}
