/*
 * Builds a ribbon mesh behind a moving blade from the world positions of two transforms, the top
 * and the bottom. Update records trail points as the object moves, ages them out after m_LifeTime,
 * and rebuilds the mesh every frame. Each point becomes a bottom and top vertex pair, with colour
 * and extra thickness picked by its age. With interpolation on, a second list of Catmull-Rom
 * smoothed points is drawn instead of the raw list. After p_fUseLifeTime seconds no new points are
 * added, and once the last point expires the trail object and this GameObject destroy themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcSwordTrail : MonoBehaviour
{
	public Transform	m_TransTop;
	public Transform	m_TransBottom;
	public Material		m_Material;
	/// <summary>
	/// Owned by this component. It is freed in OnDestroy because it is never attached as an asset.
	/// </summary>
	private Mesh		_TrailMesh;
	public float		m_LifeTime				= 0.25f;
	public float		m_MinVertexDistance		= 0.1f;
	public float		m_MaxVertexDistance		= 10.0f;
	public float		m_MaxAngle				= 3.0f;
	/// <summary>
	/// Colour gradient over a point's age, spread evenly from first to last. When empty, the trail
	/// fades from white to clear.
	/// </summary>
	public Color		[]m_FrameColors;
	/// <summary>
	/// Extra thickness over a point's age, as a fraction of the blade length added beyond both
	/// ends. When empty, the thickness is zero.
	/// </summary>
	public float		[]m_FrameSizes;
	public bool			m_Interpolation;
	private GameObject	_TrailObject;
	/// <summary>
	/// Raw samples in creation order, oldest first, which the age-based removal and mesh building
	/// depend on.
	/// </summary>
	private List< TrailPoint >
						_listTrailPoints		= new List< TrailPoint >();
	private List< TrailPoint >
						_listSmoothedTrailPoints= new List< TrailPoint >();
	private Vector3		_vLastPostion			= Vector3.zero;
	private float		_fAccumTime				= 0.0f;

	private bool		_bUse					= true;
	/// <summary>
	/// Seconds after Start during which new points are still recorded. After that the trail only
	/// fades out.
	/// </summary>
	private float		_fUseLifeTime			= 1.0f;
	public float		p_fUseLifeTime
	{
		get
		{
			return _fUseLifeTime;
		}
		set
		{
			_fUseLifeTime	= value;
		}
	}

	/// <summary>
	/// Each new raw point after the first adds this many slots plus one to the smoothed list.
	/// </summary>
	private const int		_iSubdivisions			= 4;

	void Start ()
	{
		_TrailMesh						= new Mesh();
		// The trail lives in a separate unparented object at the origin with identity rotation and
		// unit scale, so the world-space vertices stored in points render in place.
		_TrailObject					= new GameObject( "Trail" );
		_TrailObject.transform.parent	= null;
		_TrailObject.transform.position	= Vector3.zero;
		_TrailObject.transform.rotation	= Quaternion.identity;
		_TrailObject.transform.localScale	= Vector3.one;
		MeshFilter	filter				= _TrailObject.AddComponent< MeshFilter >();
		_TrailObject.AddComponent( typeof( MeshRenderer ) );
		_TrailObject.GetComponent< Renderer >().material	= m_Material;
		_TrailMesh.name					= name + "TrailMesh";
		filter.mesh						= _TrailMesh;
		_vLastPostion					= transform.position;
	}
	
	void Update ()
	{
		_fAccumTime	+= Time.deltaTime;
		// Past the use time, recording stops for good, but the remaining points still age and
		// render below.
		if( _fAccumTime > _fUseLifeTime )
		{
			_bUse	= false;
		}

		if( _bUse == false )
		{
			// Self-destruction waits until every point has expired, so the trail finishes fading
			// first.
			if( _listTrailPoints.Count == 0 )
			{
				Destroy( _TrailObject );
				Destroy( gameObject );
				_TrailObject	= null;
			}
		}
		else
		{
			float	sqrMagnitude	= ( _vLastPostion - transform.position ).sqrMagnitude;
			// Squared distances are compared, so the thresholds are squared too. For example, with
			// the default 0.1, a move must exceed 0.01 in squared length.
			if( sqrMagnitude > m_MinVertexDistance * m_MinVertexDistance )
			{
				bool	bCreateVertex	= false;
				// The first three points are always kept, because the angle test needs two earlier
				// segments.
				if( _listTrailPoints.Count < 3 )
				{
					bCreateVertex	= true;
				}
				else
				{
					int		iLastIndex		= _listTrailPoints.Count;
					Vector3	direction0		= _listTrailPoints[ iLastIndex - 2 ].m_vTopPosition - _listTrailPoints[ iLastIndex - 3 ].m_vTopPosition;
					Vector3	direction1		= _listTrailPoints[ iLastIndex - 1 ].m_vTopPosition - _listTrailPoints[ iLastIndex - 2 ].m_vTopPosition;
					// The bend is measured between the last two stored top segments, not the new
					// position. Without a sharp bend or a long jump, the last point is moved
					// instead of adding one.
					if( Vector3.Angle( direction0, direction1 ) > m_MaxAngle || sqrMagnitude > m_MaxVertexDistance * m_MaxVertexDistance )
					{
						bCreateVertex	= true;
					}
				}

				if( bCreateVertex == true )
				{
					TrailPoint	point			= new TrailPoint();
					point.m_vBottomPosition		= m_TransBottom.position;
					point.m_vTopPosition		= m_TransTop.position;
					point.m_fTimeCreated		= Time.time;
					_listTrailPoints.Add( point );

					// Updated only when a point is created, so small moves add up until they pass
					// the minimum distance.
					_vLastPostion				= transform.position;

					if( m_Interpolation == true )
					{
						if( _listTrailPoints.Count == 1 )
						{
							_listSmoothedTrailPoints.Add( point );
						}
						else if( _listTrailPoints.Count > 1 )
						{
							// Reserves _iSubdivisions + 1 slots, each first holding the new raw
							// point, to be overwritten by the curve once four raw points exist.
							for( int iAddCnt = 0; iAddCnt < _iSubdivisions + 1; ++iAddCnt )
							{
								_listSmoothedTrailPoints.Add( point );
							}
						}

						if( _listTrailPoints.Count >= 4 )
						{
							int		iListTrailPoints	= _listTrailPoints.Count;
							Vector3	[]arrayPoints		= new Vector3[ 4 ];
							Vector3	[]arrayBottomPoints	= new Vector3[ 4 ];

							for( int iPoint = 0; iPoint < 4; ++iPoint )
							{
								// Copies the newest four raw points, oldest first.
								TrailPoint	item	= _listTrailPoints[ iListTrailPoints - ( 4 - iPoint ) ];
								arrayPoints[ iPoint ]		= item.m_vTopPosition;
								arrayBottomPoints[ iPoint ]	= item.m_vBottomPosition;
							}

							IEnumerable< Vector3 >	interpolateList			= Interpolate.NewCatmullRom( arrayPoints, 4, false );
							IEnumerable< Vector3 >	interpolateBottomList	= Interpolate.NewCatmullRom( arrayBottomPoints, 4, false );

							List< Vector3 >			listInterpolate			= new List< Vector3 >( interpolateList );
							List< Vector3 >			listDownInterpolate		= new List< Vector3 >( interpolateBottomList );
							float					fStartTimeCreate		= _listTrailPoints[ iListTrailPoints  - 4 ].m_fTimeCreated;
							float					fEndTimeCreate			= _listTrailPoints[ iListTrailPoints  - 1 ].m_fTimeCreated;
							for( int iSmoothedIndex = 0; iSmoothedIndex < listInterpolate.Count; ++iSmoothedIndex )
							{
								// Aligns the curve output with the tail of the smoothed list.
								// Indices falling outside the list are skipped by the check below.
								int	iIntervalIndex	= _listSmoothedTrailPoints.Count - ( listInterpolate.Count - iSmoothedIndex );
								if(  iIntervalIndex > -1 && iIntervalIndex < _listSmoothedTrailPoints.Count )
								{
									TrailPoint	pointSmoothed	= new TrailPoint();
									pointSmoothed.m_vBottomPosition	= listDownInterpolate[ iSmoothedIndex ];
									pointSmoothed.m_vTopPosition	= listInterpolate[ iSmoothedIndex ];
									// Creation times are spread linearly between the first and
									// last of the four raw points, so smoothed points age like
									// their neighbours.
									pointSmoothed.m_fTimeCreated	= Mathf.Lerp( fStartTimeCreate, fEndTimeCreate, (float)( iSmoothedIndex) / ( listInterpolate.Count ) );
									
									_listSmoothedTrailPoints[ iIntervalIndex ]	= pointSmoothed;
								}
							}
						}
					}
				}
				else
				{
					int		iListCount					= _listTrailPoints.Count;
					// No new point was needed, so the newest point follows the blade. The line
					// stays straight while it is still being drawn.
					_listTrailPoints[ iListCount - 1 ].m_vBottomPosition	= m_TransBottom.position;
					_listTrailPoints[ iListCount - 1 ].m_vTopPosition		= m_TransTop.position;
					if( m_Interpolation == true && _listSmoothedTrailPoints.Count > 0 )
					{
						_listSmoothedTrailPoints[ _listSmoothedTrailPoints.Count - 1 ].m_vBottomPosition	= m_TransBottom.position;
						_listSmoothedTrailPoints[ _listSmoothedTrailPoints.Count - 1 ].m_vTopPosition		= m_TransTop.position;
					}
				}
			}
			else
			{
				if( _listTrailPoints.Count > 0 )
				{
					int		iListCount									= _listTrailPoints.Count;
					_listTrailPoints[ iListCount - 1 ].m_vBottomPosition	= m_TransBottom.position;
					_listTrailPoints[ iListCount - 1 ].m_vTopPosition		= m_TransTop.position;
				}

				if( m_Interpolation == true && _listSmoothedTrailPoints.Count > 0 )
				{
					_listSmoothedTrailPoints[ _listSmoothedTrailPoints.Count - 1 ].m_vBottomPosition	= m_TransBottom.position;
					_listSmoothedTrailPoints[ _listSmoothedTrailPoints.Count - 1 ].m_vTopPosition		= m_TransTop.position;
				}
			}
		}

		// Both lists are pruned every frame, even after recording stops. An empty list clears the
		// mesh, since the build below needs at least two points.
		_RemoveOldPoints( _listTrailPoints );
		if( _listTrailPoints.Count == 0 )
		{
			_TrailMesh.Clear();
		}

		if( m_Interpolation == true )
		{
			_RemoveOldPoints( _listSmoothedTrailPoints );
			if( _listSmoothedTrailPoints.Count == 0 )
			{
				_TrailMesh.Clear();
			}
		}

		// Mesh Create
		List< TrailPoint >	listCurPoint	= m_Interpolation ? _listSmoothedTrailPoints : _listTrailPoints;
		if( listCurPoint.Count > 1 )
		{
			int	iPointCount		= listCurPoint.Count;
			Vector3	[]arrayVertexs	= new Vector3[ iPointCount * 2 ];
			Vector2	[]arrayUvs		= new Vector2[ iPointCount * 2 ];
			int		[]arrayTriangle	= new int[ ( iPointCount - 1 ) * 2 * 3 ];
			Color	[]arrayColors	= new Color[ iPointCount * 2 ];

			for( int iPoint = 0; iPoint < iPointCount; ++iPoint )
			{
				TrailPoint	trailPoint		= listCurPoint[ iPoint ];
				// Age as a fraction of the lifetime, capped at 1. For example, a point 0.125 s old
				// with a 0.25 s lifetime gives 0.5.
				float		width			= ( Time.time - trailPoint.m_fTimeCreated ) / m_LifeTime;
				if( width > 1.0f )
				{
					width	= 1.0f;
				}

				Color		color			= Color.white;
				if( m_FrameColors.Length == 0 )
				{
					color	= Color.Lerp( Color.white, Color.clear, width );
				}
				else if( m_FrameColors.Length == 1 )
				{
					color	= Color.Lerp( m_FrameColors[ m_FrameColors.Length - 1 ], Color.clear, width );
				}
				else
				{
					// With three colours and an age of 0.75, the float index is 1.5, so colour 1
					// and colour 2 are blended half and half. At age 0 the clamp makes the end
					// index 1, so colour 0 is returned unblended.
					float	fFloatIndex	= width * ( m_FrameColors.Length - 1 );
					float	fStartIndex	= Mathf.Floor( fFloatIndex );
					float	fEndIndex	= Mathf.Clamp( Mathf.Ceil( fFloatIndex ), 1, m_FrameColors.Length - 1 );
					float	fLerpValue	= Mathf.InverseLerp( fStartIndex, fEndIndex, fFloatIndex );

					color				= Color.Lerp( m_FrameColors[ (int)fStartIndex ], m_FrameColors[ (int)fEndIndex ], fLerpValue );
				}

				float		fThickness	= 0.0f;
				if( m_FrameSizes.Length == 1 )
				{
					fThickness	= m_FrameSizes[ m_FrameSizes.Length - 1 ];
				}
				else if( m_FrameSizes.Length > 1 )
				{
					float	fIndex		= width * ( m_FrameSizes.Length - 1 );
					float	fStart		= Mathf.Floor( fIndex );
					float	fEnd		= Mathf.Clamp( Mathf.Ceil( fIndex ), 1, m_FrameSizes.Length - 1 );
					float	fLerp		= Mathf.InverseLerp( fStart, fEnd, fIndex );
					fThickness			= Mathf.Lerp( m_FrameSizes[ (int)fStart ], m_FrameSizes[ (int)fEnd ], fLerp );
				}

				Vector3		direction	= trailPoint.m_vTopPosition - trailPoint.m_vBottomPosition;
				// Even vertices are bottoms and odd vertices are tops. Each is pushed outward
				// along the blade by half the thickness. For example, a thickness of 0.2 extends
				// each end by 10% of the blade length.
				arrayVertexs[ iPoint * 2 ]		= trailPoint.m_vBottomPosition - fThickness * 0.5f * direction;
				arrayVertexs[ iPoint * 2 + 1 ]	= trailPoint.m_vTopPosition + fThickness * 0.5f * direction;
				arrayColors[ iPoint * 2 ]		= arrayColors[ iPoint * 2 + 1 ] = color;

				// U runs from 0 to (n-1)/n along the point order, with V 0 at the bottom and 1 at
				// the top.
				float	fUvEndPos	= (float)( iPoint ) / ( iPointCount );
				arrayUvs[ iPoint * 2 ]		= new Vector2( fUvEndPos, 0.0f );
				arrayUvs[ iPoint * 2 + 1 ]	= new Vector2( fUvEndPos, 1.0f );

				if( iPoint > 0 )
				{
					// Each pair of neighbouring points forms a quad of two triangles: (previous
					// bottom, previous top, current bottom) and (current top, current bottom,
					// previous top).
					arrayTriangle[ ( iPoint - 1 ) * 6 + 0 ]	= iPoint * 2 - 2;
					arrayTriangle[ ( iPoint - 1 ) * 6 + 1 ]	= iPoint * 2 - 1;
					arrayTriangle[ ( iPoint - 1 ) * 6 + 2 ]	= iPoint * 2;

					arrayTriangle[ ( iPoint - 1 ) * 6 + 3 ]	= iPoint * 2 + 1;
					arrayTriangle[ ( iPoint - 1 ) * 6 + 4 ]	= iPoint * 2;
					arrayTriangle[ ( iPoint - 1 ) * 6 + 5 ]	= iPoint * 2 - 1;
				}
			}

			// The mesh is cleared before the new arrays are assigned, so old triangle indices
			// cannot point past the new vertex array.
			_TrailMesh.Clear();
			_TrailMesh.vertices	= arrayVertexs;
			_TrailMesh.colors	= arrayColors;
			_TrailMesh.uv		= arrayUvs;
			_TrailMesh.triangles= arrayTriangle;
		}
	}

	void OnDestroy ()
	{
		// The trail object is not a child of this one, so it has to be destroyed explicitly, along
		// with the mesh.
		if( _TrailObject != null )
		{
			Destroy( _TrailObject );
			_TrailObject	= null;
		}

		if( _TrailMesh != null )
		{
			Destroy( _TrailMesh );
			_TrailMesh		= null;
		}
	}

	private void _RemoveOldPoints( List< TrailPoint > listTrailPoints )
	{
		if( listTrailPoints.Count == 0 )
		{
			return;
		}

		// Expired points are gathered first and removed afterwards, because a List cannot be
		// changed while a foreach runs over it.
		List< TrailPoint >	listRemoveTrailPoint	= new List< TrailPoint >();
		foreach( TrailPoint point in listTrailPoints )
		{
			if( ( Time.time - point.m_fTimeCreated ) > m_LifeTime )
			{
				listRemoveTrailPoint.Add( point );
			}
		}

		foreach( TrailPoint removeTrailPoint in listRemoveTrailPoint )
		{
			listTrailPoints.Remove( removeTrailPoint );
		}

		listRemoveTrailPoint.Clear();
	}

	private class TrailPoint
	{
		public float	m_fTimeCreated;
		public Vector3	m_vTopPosition;
		public Vector3	m_vBottomPosition;
	}
}
