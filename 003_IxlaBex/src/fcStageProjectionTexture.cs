/*
 * Animates projected textures for stage shaders through global shader properties.
 * SetProjectionTextureInfo stores the names, frame time and scale/alpha pair, LoadTexture turns
 * the names into textures, Update cycles _AnimTexture through them, and UpdateMove scrolls
 * _OriginPos along z.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcStageProjectionTexture 
{
	int _iCurrentProjectionTex = 0;

	List<string> _listProjectionTextureName = new List<string> ();
	List<Texture2D> _listProjectionTexture = new List<Texture2D>();
	float _fTime = 0;
	float _fProjectionChangeTime = 0.1f;
	Matrix4x4 _matRot;
	Vector4 _vProjectionPos = Vector4.zero;

	public void Reset ()
	{
		_listProjectionTextureName.Clear();
		_listProjectionTexture.Clear();

		_iCurrentProjectionTex = 0;

		_fProjectionChangeTime = 0.1f;
		_vProjectionPos = Vector3.zero;
	}

	public void SetProjectionTextureInfo (List<string> listTextureNames, float fChangeTime, float fScale, float fAlpha)
	{
		Reset ();

		_listProjectionTextureName.AddRange (listTextureNames);
		_fProjectionChangeTime = fChangeTime;

		Shader.SetGlobalVector("_Info", new Vector4(fScale, fAlpha, 0, 0));
	}

	public void LoadTexture ()
	{
		foreach (string textureName in _listProjectionTextureName)
		{
			Texture2D tempTexture = fcSingleton<fcResourceManager>.Instance.Load(textureName, typeof(Texture2D)) as Texture2D;
			if (tempTexture != null)
			{
				_listProjectionTexture.Add(tempTexture);
			}
		}
	}

	public void UpdateMove (float fMoveDistance)
	{
		_vProjectionPos.z -= fMoveDistance;
		Shader.SetGlobalVector("_OriginPos", _vProjectionPos);
	}

	public void Update ()
	{
		if (_listProjectionTexture.Count == 0)
			return;

		// With a change time of 0.1 and three textures, a frame is published about every 0.1 s in
		// the order 0, 1, 2, 0; a long frame still advances only one texture.
		float fTime = Time.time - _fTime;
		if (fTime >= _fProjectionChangeTime)
		{
			_fTime = Time.time;

			Shader.SetGlobalTexture("_AnimTexture", _listProjectionTexture[_iCurrentProjectionTex]);
			
			++_iCurrentProjectionTex;
			if(_iCurrentProjectionTex >= _listProjectionTexture.Count)
			{
				_iCurrentProjectionTex = 0;
			}
		}
	}
}
