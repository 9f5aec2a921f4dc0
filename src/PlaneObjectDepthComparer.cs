/*
 * Orders plane objects by the z coordinate of their world position, smaller z first, so a sorted
 * list runs from lowest to highest depth.
 */
using System;
using System.Collections.Generic;
	
public class PlaneObjectDepthComparer: IComparer<PlaneObject>
{
	public PlaneObjectDepthComparer()
	{}
	
    public int Compare(PlaneObject x, PlaneObject y)
    {
		return x.transform.position.z.CompareTo(y.transform.position.z);
    }
	
	// Сортировка объектов плоскости по глубине (реальной).
	public static PlaneObjectDepthComparer SortPlaneObjectsByRealDepthAscendant()
	{
		return new PlaneObjectDepthComparer();
	}
}
