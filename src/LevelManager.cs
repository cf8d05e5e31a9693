/*
 * Tracks the current level's progress in static counters and drives level setup, reset, completion
 * and clearing. Start copies the inspector flag isZeroLevel into the static isZeroLvl, then calls
 * SetupLevel. SetupLevel gathers the collectibles, detonators and obstacles under
 * "LevelConstruction" and zeroes the counters. IsCompleted reads only these statics. ResetLevel,
 * LevelCleared and ConstructLevel act on the gathered objects.
 */
using UnityEngine;
using TinyJSON;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one set of counters and they can be read without a
    /// reference.
    /// </summary>
    public static int collectiblesCount;
    public static int collectiblesCollected;
    public static int detonatorsCount;
    public static int detonatorsHit;
    public static bool isZeroLvl = false;//16.09.13--- не так лучше, как-то обдуммать вобще
    public bool isZeroLevel;

    public bool levelConstruction = true;

    public CollectibleMain[] collectibles;
    public DetonatorMain[] detonators;
    public ObstacleMain[] obstacles;

    private ObstacleZeroMain zeroObstacle;

    private GameObject levelGo;//13.09.13 обладает всеми составляющими

    private GoTweenConfig obstacleScaleDownConfig;
    private GoTweenConfig obstacleFadeOutConfig;

    private CollectibleMain[] constructionCollectibles;
    private ObstacleMain[] constructionObstacles;

    // Use this for initialization
    void Start()
    {
        isZeroLvl = isZeroLevel;
        SetupLevel();
    }

    public void SetupLevel()
    {
        levelGo = GameObject.Find("LevelConstruction");
        collectibles = (CollectibleMain[])levelGo.GetComponentsInChildren<CollectibleMain>();
        detonators = (DetonatorMain[])levelGo.GetComponentsInChildren<DetonatorMain>();
        obstacles = (ObstacleMain[])levelGo.GetComponentsInChildren<ObstacleMain>();

        // Centres the level root under the main camera in x and z, at height 1.
        levelGo.transform.position = new Vector3(Camera.mainCamera.transform.position.x, 1.0f, Camera.mainCamera.transform.position.z);//не так надо, но ладно...

        if (isZeroLevel)
            zeroObstacle = (ObstacleZeroMain)levelGo.GetComponentInChildren<ObstacleZeroMain>();

        // Counts come from the children found above. For example, 3 collectibles and 2 detonators
        // need collectiblesCollected 3 and detonatorsHit 2 before the level counts as complete.
        collectiblesCount = collectibles.Length;
        detonatorsCount = detonators.Length;
        collectiblesCollected = 0;
        detonatorsHit = 0;

        obstacleScaleDownConfig = new GoTweenConfig().vector3Prop("scale", Vector3.zero, false).setEaseType(GoEaseType.QuadIn);
        obstacleFadeOutConfig = new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0f), false).setEaseType(GoEaseType.QuadOut);
    }

    public void ResetLevel()
    {
        // A completed level is left as it is. Otherwise counters are zeroed and collectibles and
        // obstacles are reset, but detonators are not.
        if (IsCompleted())
            return;

        collectiblesCollected = 0;
        detonatorsHit = 0;
        foreach (CollectibleMain cl in collectibles)
        {
            cl.Reset();
        }

        foreach (ObstacleMain cl in obstacles)
        {
            cl.Reset();
        }
    }

    private void SetupCollectibles()
    {

    }

    /// <summary>
    /// Records current collectible and obstacle positions into a new LevelDescription, with world x
    /// and z stored as x and y. It adds the current drop's gesture and appends the result to the
    /// saved container. Each call appends another entry, even for an unchanged layout. It needs a
    /// MainGame on this object with a current drop.
    /// </summary>
    public void ConstructLevel()
    {
        if (levelGo == null)
            levelGo = GameObject.Find("LevelConstruction");

        constructionCollectibles = (CollectibleMain[])levelGo.GetComponentsInChildren<CollectibleMain>();
        constructionObstacles = (ObstacleMain[])levelGo.GetComponentsInChildren<ObstacleMain>();

        LevelDescription thisLevelDescription = new LevelDescription();
        CollectibleDescription collectibleDescription;
        foreach (CollectibleMain currentCollectible in constructionCollectibles)
        {
            collectibleDescription = new CollectibleDescription();
            collectibleDescription.x = currentCollectible.transform.position.x;
            collectibleDescription.y = currentCollectible.transform.position.z;
            thisLevelDescription.collectibles.Add(collectibleDescription);
        }

        ObstacleDescription obstacleDescription;

        foreach (ObstacleMain currentObstacle in constructionObstacles)
        {
            obstacleDescription = new ObstacleDescription();
            obstacleDescription.x = currentObstacle.transform.position.x;
            obstacleDescription.y = currentObstacle.transform.position.z;
            thisLevelDescription.obstacles.Add(obstacleDescription);
        }

        thisLevelDescription.SetGesture(this.gameObject.GetComponent<MainGame>().currentDrop.gesture);
		// If LoadXml gives null, a new empty container is used.
		LevelsContainer levelsContainer = LevelsContainer.LoadXml() ?? new LevelsContainer();
		levelsContainer.levels.Add(thisLevelDescription);
		levelsContainer.SaveXml();
    }

    public void LevelCleared(Vector3 dorpPosition)
    {
        SingletonMB<AudioManager>.Instance.PlayLevelClearSound(1.0f);

        // A zero level clears only its single zero obstacle. The scale-down config comes from
        // SetupLevel, so SetupLevel must have run.
        if (isZeroLvl)//30.10.13
            zeroObstacle.Clear(dorpPosition, obstacleScaleDownConfig);
        else
            foreach (ObstacleMain cl in obstacles)
            {
                // Skips obstacles whose objects were destroyed, which Unity's == reports as null.
                if (cl != null)
                    cl.Clear(dorpPosition, obstacleScaleDownConfig);
            }
    }


    public static bool IsCompleted()
    {
        // A zero level completes at exactly one collectible. Other levels need every collectible
        // and every detonator, so a level with none of either is complete at once.
        if (isZeroLvl)
        {
            if (collectiblesCollected == 1)
                return true;
        }
        else
        {
            if (collectiblesCollected == collectiblesCount && detonatorsHit == detonatorsCount)
            {
                return true;
            }
        }
        return false;
    }
}
