/*
 * Passes its particle prefab path to KcLoadingMgr, which loads the prefab and attaches it under
 * this object; destruction withdraws the request.
 */
using UnityEngine;
public class ParticleSystemLoader : MonoBehaviour
{
    public string particlePath;
    [ContextMenu("Load")]
    public void Load()
    {
        // Resources paths omit the file extension.
        particlePath = particlePath.Replace(".prefab", string.Empty);
        if (KcLoadingMgr.Instance != null)
        {
            KcLoadingMgr.Instance.LoadParticle(particlePath, gameObject);
        }
    }

    public void SetPsPath(string psPath)
    {
        particlePath = psPath;
    }

    void OnDestroy()
    {
        if (KcLoadingMgr.Instance != null)
        {
            KcLoadingMgr.Instance.ReleaseParticle(gameObject);
        }
    }
}
