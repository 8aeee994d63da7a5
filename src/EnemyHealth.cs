using UnityEngine;
using UnityEngine.UI;
public class EnemyHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fill is current over max, e.g. 30/120 gives 0.25; max must not be zero.
    /// </summary>
    public  void showCurrentHealth(float currentHealth, float maxHealth)
    {
        GetComponent<Image>().fillAmount = currentHealth / maxHealth;
    }
}
