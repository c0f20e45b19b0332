/*
 * Reads a hero camera row into a separate new instance rather than into this object. That
 * instance's key, position XYZ and rotation XY go into it, and it is added to the data manager's
 * m_DataHeroCameraSetting under the key. This object's own m_vPos and m_vRot keep their defaults.
 * Rotation Z is never read and stays 0.
 */
using UnityEngine;

public class fcDataInfoHeroCameraSetting : fcDataInfoBase
{
	public Vector3 m_vPos;
	public Vector3 m_vRot;

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// 부모 클래스의 Load호출
		fcE_DATA_LOAD_RESULT loadResult = base.Load( dataSheet );

		if ( loadResult != fcE_DATA_LOAD_RESULT.Ok )
		{
			return loadResult;
		}
		int iKey = 0;

		// This new object, not this, is what gets registered. If any column fails, it is dropped
		// without being added.
		fcDataInfoHeroCameraSetting pDataInfo = new fcDataInfoHeroCameraSetting();

		// Key를 가져온다.
		if ( false == dataSheet.GetData<int>( "Key", ref iKey ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Passing a component of a class's Vector3 field by ref writes directly into that field.
		if ( false == dataSheet.GetData<float>( "PosX", ref pDataInfo.m_vPos.x ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if ( false == dataSheet.GetData<float>( "PosY", ref pDataInfo.m_vPos.y ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if ( false == dataSheet.GetData<float>( "PosZ", ref pDataInfo.m_vPos.z ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if ( false == dataSheet.GetData<float>( "RotationX", ref pDataInfo.m_vRot.x ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if ( false == dataSheet.GetData<float>( "RotationY", ref pDataInfo.m_vRot.y ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Reached only after every column has been read, so partial entries are never added.
		fcSingleton<fcDataManager>.Instance.m_DataHeroCameraSetting.Add( iKey, pDataInfo );

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		return true;
	}
}
