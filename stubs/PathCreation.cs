// A plain stand-in for the PathCreation asset: a path of straight pieces through the points that the scene gives.
using System;
using UnityEngine;

namespace PathCreation
{
	public enum EndOfPathInstruction { Loop }

	public class PathCreator : Component
	{
		public VertexPath path;
	}

	public class VertexPath
	{
		readonly Transform transform;
		readonly Vector3[] points;

		// the points are relative to the transform of the path's creator
		public VertexPath(Transform transform, params Vector3[] points)
		{
			this.transform = transform;
			this.points = points;
		}

		float length
		{
			get
			{
				float sum = 0;
				for (int i = 1; i < points.Length; i++) sum += Distance(points[i - 1], points[i]);
				return sum;
			}
		}

		static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));

		// the piece that holds the distance, wrapped round the path, and how far along it the distance is
		int Piece(ref float distance)
		{
			distance = (distance % length + length) % length;
			int i = 1;
			for (; i < points.Length - 1 && distance > Distance(points[i - 1], points[i]); i++) distance -= Distance(points[i - 1], points[i]);
			return i;
		}

		public Vector3 GetPointAtDistance(float distance, EndOfPathInstruction endOfPathInstruction)
		{
			int i = Piece(ref distance);
			return transform.position + Vector3.Lerp(points[i - 1], points[i], distance / Distance(points[i - 1], points[i]));
		}

		// facing along the path
		public Quaternion GetRotationAtDistance(float distance, EndOfPathInstruction endOfPathInstruction)
		{
			int i = Piece(ref distance);
			var d = points[i] - points[i - 1];
			var q = System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), -MathF.Asin(d.y / Distance(points[i - 1], points[i])), 0);
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}
	}
}
