using UnityEngine;

/// <summary>
/// Scales a particle effect as a whole: _ParticleScale (or ParticleScale) becomes the uniform
/// scale of the effect's object; a value set on the field is applied on the next Update.
/// </summary>
public class ParticleScaler : MonoBehaviour
{
	public float _ParticleScale = 1f;

	private float _AppliedScale = -1f;

	public float ParticleScale
	{
		get { return _ParticleScale; }
		set
		{
			_ParticleScale = value;
			Apply();
		}
	}

	void Update()
	{
		if (_AppliedScale != _ParticleScale)
		{
			Apply();
		}
	}

	private void Apply()
	{
		_AppliedScale = _ParticleScale;
		transform.localScale = new Vector3(_ParticleScale, _ParticleScale, _ParticleScale);
	}
}
