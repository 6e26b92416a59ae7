/*
 * Builds a cubic Hermite spline through a set of nodes and samples it by fraction of the total
 * chord length. Init allocates nodes at the origin; moveNode sets positions, and BuildSpline must
 * run after moves to recompute segment lengths, tangents and the per-segment coefficient matrices
 * that GetPosition reads. BuildSpline indexes each node's neighbours, so it expects at least two
 * nodes.
 */
using UnityEngine;

public class RNSData
{
  public Vector3 position;
  public Vector3 velocity;
  /// <summary>
  /// Length of the segment from this node to the next; the last node keeps 0.
  /// </summary>
  public float distance;
  /// <summary>
  /// Coefficients of the segment starting at this node, applied to (t³, t², t, 1).
  /// </summary>
  public Matrix4x4 m;

}
public class RNS : MonoBehaviour
{
  float m_fTestPosition;
  int nodeCount;
  float maxDistance;

  RNSData[] m_Nodes;
  Matrix4x4 hermite;

  public float MaxDistance
  {
    get { return maxDistance; }
  }
  void Awake()
  {
    // Hermite basis; multiplied by rows p0, p1, t0, t1 it gives the cubic coefficients.
    hermite.SetRow(0, new Vector4(2, -2, 1, 1));
    hermite.SetRow(1, new Vector4(-3, 3, -2, -1));
    hermite.SetRow(2, new Vector4(0, 0, 1, 0));
    hermite.SetRow(3, new Vector4(1, 0, 0, 0));
  }
  public void Init(int nodes_no)
  {
    nodeCount = 0;
    m_Nodes = new RNSData[nodes_no];
    for (int i = 0; i != nodes_no; i++)
    {
      RNSData rns = new RNSData();
      m_Nodes[nodeCount] = rns;
      nodeCount++;
    }
    BuildSpline();
  }

  void OnDrawGizmos()
  {
  }

  public void moveNode(int node_id, Vector3 new_pos)
  {
    m_Nodes[node_id].position = new_pos;
  }

  public void BuildSpline()
  {
    maxDistance = 0.0f;
    for (int i = 1; i < m_Nodes.Length; i++)
    {
      // Each length is stored on the earlier node of its pair.
      float segment = (m_Nodes[i - 1].position - m_Nodes[i].position).magnitude;
      maxDistance += segment;
      m_Nodes[i - 1].distance = segment;
    }

    Vector3 cp1, cp2;
    for (int a = 1; a < m_Nodes.Length - 1; a++)
    {
      // An interior tangent is the difference of unit vectors toward the next and previous nodes,
      // normalised.
      cp1 = m_Nodes[a + 1].position - m_Nodes[a].position;
      cp2 = m_Nodes[a - 1].position - m_Nodes[a].position;
      cp1.Normalize();
      cp2.Normalize();
      m_Nodes[a].velocity = cp1 - cp2;
      m_Nodes[a].velocity.Normalize();
    }
    m_Nodes[0].velocity = GetStartVelocity(0);
    m_Nodes[nodeCount - 1].velocity = GetEndVelocity(nodeCount - 1);

    for (int a = 0; a != m_Nodes.Length - 1; a++)
    {
      // Tangents are scaled by the segment length so the curve's shape follows node spacing.
      Vector3 v1 = m_Nodes[a].velocity * m_Nodes[a].distance;
      Vector3 v2 = m_Nodes[a + 1].velocity * m_Nodes[a].distance;
      Matrix4x4 c;
      c = new Matrix4x4();
      // The indexer is column-major: columns 0, 1 and 2 hold x, y and z, and rows hold p0, p1, v1
      // and v2.
      c[0] = m_Nodes[a].position.x;
      c[4] = m_Nodes[a].position.y;
      c[8] = m_Nodes[a].position.z;
      c[1] = m_Nodes[a + 1].position.x;
      c[5] = m_Nodes[a + 1].position.y;
      c[9] = m_Nodes[a + 1].position.z;
      c[2] = v1.x;
      c[6] = v1.y;
      c[10] = v1.z;
      c[3] = v2.x;
      c[7] = v2.y;
      c[11] = v2.z;

      c = hermite * c;

      // Transposed so that m times (t³, t², t, 1) yields x, y and z, with w left 0.
      m_Nodes[a].m = c.transpose;
    }
  }

  public Vector3 GetPosition(float time)
  {
    if (time >= 1f)
    {
      return m_Nodes[m_Nodes.Length - 1].position;
    }
    else if (time <= 0f)
    {
      return m_Nodes[0].position;
    }
    else
    {
      // Example: segments of 2 and 3 at time 0.6 give localTime 3, segment 1 and remainder 1/3.
      float localTime = time * maxDistance;
      float distSoFar = 0.0f;
      int segment = 0;

      while (distSoFar + m_Nodes[segment].distance < localTime && segment < m_Nodes.Length)
      {
        distSoFar += m_Nodes[segment].distance;
        segment++;
      }

      // Keeps the index on the last real segment.
      if (segment >= m_Nodes.Length - 1)
      {
        segment = m_Nodes.Length - 2;
      }

      float remainder = localTime - distSoFar;
      remainder /= m_Nodes[segment].distance;

      Vector4 a = new Vector4(remainder * remainder * remainder, remainder * remainder, remainder, 1);
      Vector4 v = m_Nodes[segment].m * a;

      return (Vector3)v;
    }
  }

  Vector3 GetStartVelocity(int index)
  {
    // End tangent: three times the chord over its length, minus the neighbour's tangent, halved.
    var velocity = 3f * (m_Nodes[index + 1].position - m_Nodes[index].position) / m_Nodes[index].distance;
    return (velocity - m_Nodes[index + 1].velocity) * 0.5f;
  }

  Vector3 GetEndVelocity(int index)
  {
    var velocity = 3f * (m_Nodes[index].position - m_Nodes[index - 1].position) / m_Nodes[index - 1].distance;
    return (velocity - m_Nodes[index - 1].velocity) * 0.5f;
  }

}
