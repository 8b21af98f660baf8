using UnityEngine;

public class AssemblyController : MonoBehaviour
{
    public GameObject finishAssembly;
    public GameObject startAssembly;
    /// <summary>
    /// At load only the start gate is shown; the finish gate waits for the final lap.
    /// </summary>
    void Awake()
    {
        startAssembly.SetActive(true);
        finishAssembly.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

        // The gates swap only when the lap count equals the level number (e.g. level 3 with a
        // 3-lap race), and only for the collider tagged PlayerCarCollider.
        if (RGSK.RaceManager.instance.totalLaps == GameManager.getInstance.currentLevel)
        {
            if (other.gameObject.CompareTag("PlayerCarCollider"))
            {
                startAssembly.SetActive(false);
                finishAssembly.SetActive(true);
            }
        }
    }
}
