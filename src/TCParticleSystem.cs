using UnityEngine;

public class TCParticleSystem : MonoBehaviour
{
    private ParticleSystem ps;

    // Start is called before the first frame update
    void Start()
    {
        

    }
}
