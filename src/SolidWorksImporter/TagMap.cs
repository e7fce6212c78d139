using TeltaZo.IwGeometry;
using SolidWorks.Interop.sldworks;
using System.Collections.Generic;
using Face2 = SolidWorks.Interop.sldworks.Face2;
using Surface = SolidWorks.Interop.sldworks.Surface;

namespace SolidWorksImporter
{
    //####################################################################################################
    /// <summary>
    /// Provides methods to keep both Iw and SW entities synchronized
    /// by comparing their mapping to faces and edges in both systems.
    /// </summary>
    /// <remarks>Assumes going between Initial and Final Brep</remarks>
    public class TagMap
    {
        //--------------------------------------------------------------------
        /// <summary>
        /// Generate a mapping between the iw and sw faces and edges of the brep.
        /// </summary>
        public static void GenerateInitialMapping(IwBrepTags brepTags, IwBrep brep, Body2 body)
        {
            IwAssert.NotNull(body);

            var initialBodyFaceCenters = new Dictionary<IwVector3d, int>();
            var iwFacesToRemove = new IwTArray<IwFace>();
            int numIwFaces = brepTags.Faces.Size;
            var iwFaces = brepTags.Faces.GetDataArray();
            var iwFaceTags = brepTags.BackFaceTags.GetDataArray();

            for (int i = 0; i < numIwFaces; i++)
            {
                if (!iwFaces[i].IsDisposed())
                {
                    var iwCenter = FindCenterOfIWFace(iwFaces[i]);
                    iwFaceTags[i].FaceCenter = iwCenter;
                    int swID = brepTags.NextAvailableFaceID++;
                    iwFaceTags[i].swID = swID;
                    // Two faces with identical centres would collide as dictionary keys. Only the
                    // first keeps its ID in the lookup, so SW faces near that point all receive
                    // the first face's ID.
                    if (!initialBodyFaceCenters.ContainsKey(iwCenter))
                    {
                        initialBodyFaceCenters.Add(iwCenter, swID);
                    }

                    // Edge tags are gathered only for faces that are still alive. When setSWID is
                    // true, this also consumes edge IDs in face order.
                    FillEdgeInfo(brepTags, iwFaces[i], iwFaceTags[i], true);
                }
                else
                {
                    iwFacesToRemove.Add(iwFaces[i]);
                }
            }

            for (int k = 0; k < iwFacesToRemove.Size; k++)
            {
                // Faces are removed by lookup rather than by loop index, because each RemoveAt
                // shifts the later indices. Faces and BackFaceTags must be removed at the same
                // index to stay parallel.
                brepTags.Faces.FindElement(iwFacesToRemove[k], out var index);
                brepTags.Faces.RemoveAt(index);
                brepTags.BackFaceTags.RemoveAt(index);
            }

            // Faces are mapped before the edges are collected. The edge dictionary is built from
            // BackEdgeTags, which FillEdgeInfo filled during the face loop above.
            MapSWFaces(body, initialBodyFaceCenters);

            var initialBodyEdgeCenters = new Dictionary<IwVector3d, int>();
            foreach (var swEdge in brepTags.BackEdgeTags)
            {
                if (!initialBodyEdgeCenters.ContainsKey(swEdge.Center))
                {
                    initialBodyEdgeCenters.Add(swEdge.Center, swEdge.swID);
                }
            }

            MapSWEdges(body, initialBodyEdgeCenters);
        }
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Given an IwBrep and a Body2 that need to have their geometry changed, produce a new
        /// tag map for both the Brep and Body2 to their previously known initial
        /// references.
        /// </summary>
        /// <param name="otherBody">The SW body to definitely remap</param>
        /// <param name="initialTags">The original tagging</param>
        /// <param name="newTags">The new tagging based on the new bodies</param>
        /// <param name="brep">The brep being modified remapped </param>

        public static void Remap(Body2 otherBody, IwBrepTags initialTags, IwBrepTags newTags, IwBrep brep)
        {
            // Clears any earlier debug labels. MapSWEdges draws a fresh ID label at each edge
            // midpoint.
            IwgfxInterface.ClearStrings();

            var fullListFaceTags = initialTags.BackFaceTags;

            foreach (var faceTag in newTags.BackFaceTags)
            {
                // FindElement matches tags by the tag type's own equality. A matched entry is
                // removed so that it cannot be claimed a second time by a later new tag.
                if (fullListFaceTags.FindElement(faceTag,
                        out var indexOfTag))
                {
                    // A zero or negative ID means the initial tag never received a SW ID, so a
                    // fresh one is issued instead of copying it.
                    if (fullListFaceTags[indexOfTag].swID > 0)
                    {
                        faceTag.swID = fullListFaceTags[indexOfTag].swID;
                    }
                    else
                    {
                        //This face was added in between tracking updates, just give it a new ID
                        faceTag.swID = initialTags.NextAvailableFaceID++;
                    }

                    fullListFaceTags.RemoveAt(indexOfTag);
                }
                else
                {
                    //This face is not in the mapping, give it a new ID and continue
                    faceTag.swID = initialTags.NextAvailableFaceID++;
                }
            }

            // IDs are drawn from initialTags' counter so that they never repeat earlier ones. The
            // counter is copied forward so the next remap continues from here.
            newTags.NextAvailableFaceID = initialTags.NextAvailableFaceID;

            var otherBodyIwFcToCenter = new Dictionary<IwVector3d, int>();

            int numIwFaces = newTags.Faces.Size;
            var iwFaces = newTags.Faces.GetDataArray();
            var iwFaceTags = newTags.BackFaceTags.GetDataArray();
            for (int i = 0; i < numIwFaces; i++)
            {
                if (!iwFaces[i].IsDisposed())
                {
                    var iwCenter = FindCenterOfIWFace(iwFaces[i]);
                    iwFaceTags[i].FaceCenter = iwCenter;
                    if (!otherBodyIwFcToCenter.ContainsKey(iwCenter))
                    {
                        otherBodyIwFcToCenter.Add(iwCenter, iwFaceTags[i].swID);
                    }

                    // setSWID is false here because the edge IDs for a remap come from matching
                    // against the initial tags below, not from the counter.
                    FillEdgeInfo(newTags, iwFaces[i], iwFaceTags[i], false);
                }
            }

            MapSWFaces(otherBody, otherBodyIwFcToCenter);

            var unMatchedTags = new IwTArray<BackwardsEdgeTagging>();
            var initialEdgeTags = initialTags.BackEdgeTags;


            var otherBodyIwEdgeToCenter = new Dictionary<IwVector3d, int>();
            var edgeTags = newTags.BackEdgeTags;
            foreach (var edgeTag in edgeTags)
            {
                if (initialEdgeTags.FindElement(edgeTag, out var edgeIndex))
                {
                    if (initialEdgeTags[edgeIndex].swID > 0)
                    {
                        edgeTag.swID = initialEdgeTags[edgeIndex].swID;
                    }
                    else
                    {
                        //This edge was just added, give it a new ID
                        edgeTag.swID = initialTags.NextAvailableEdgeID++;
                    }

                    initialEdgeTags.RemoveAt(edgeIndex);

                    if (!otherBodyIwEdgeToCenter.ContainsKey(edgeTag.Center))
                    {
                        otherBodyIwEdgeToCenter.Add(edgeTag.Center, edgeTag.swID);
                    }
                }
                else
                {
                    unMatchedTags.Add(edgeTag);
                }
            }

            // The initial edges left over at this point had no exact match among the new edges.
            // Each one is paired with its nearest unmatched new edge by centre, start and end
            // distances.
            var edgeMatchings = new Dictionary<BackwardsEdgeTagging, EdgeMatching>();
            for (int j = 0; j < initialEdgeTags.Size; j++)
            {
                var initialTag = initialEdgeTags[j];
                edgeMatchings.Add(initialTag, new EdgeMatching());
                for (int i = 0; i < unMatchedTags.Size; i++)
                {
                    var unMatchedTag = unMatchedTags[i];

                    // The count is reset for each candidate, so it measures only how many of this
                    // candidate's three distances beat the current best. For example, a candidate
                    // closer in centre and start but farther at the end scores 2.
                    edgeMatchings[initialTag].NumberMatches = 0;

                    var distBetwCenter = initialTag.Center.DistanceBetween(unMatchedTag.Center);
                    var distBetwStart = initialTag.StartPoint.DistanceBetween(unMatchedTag.StartPoint);
                    var distBetwEnd = initialTag.EndPoint.DistanceBetween(unMatchedTag.EndPoint);

                    if (distBetwCenter < edgeMatchings[initialTag].CenterDist)
                    {
                        edgeMatchings[initialTag].NumberMatches++;
                    }

                    if (distBetwStart < edgeMatchings[initialTag].StartDist)
                    {
                        edgeMatchings[initialTag].NumberMatches++;
                    }

                    if (distBetwEnd < edgeMatchings[initialTag].EndDist)
                    {
                        edgeMatchings[initialTag].NumberMatches++;
                    }

                    // A candidate replaces the current best when it beats at least as many of the
                    // stored distances as the last winner did. Because the test is ">=", a later
                    // candidate that ties the count takes over, so the order of unMatchedTags
                    // decides ties. The first candidate always wins, since all three stored
                    // distances start at BigDouble.
                    if (edgeMatchings[initialTag].NumberMatches >= edgeMatchings[initialTag].LastNumberMatches)
                    {
                        edgeMatchings[initialTag].CenterDist = distBetwCenter;
                        edgeMatchings[initialTag].StartDist = distBetwStart;
                        edgeMatchings[initialTag].EndDist = distBetwEnd;
                        edgeMatchings[initialTag].LastNumberMatches = edgeMatchings[initialTag].NumberMatches;
                        edgeMatchings[initialTag].Tag = unMatchedTag;
                    }
                }
            }

            foreach (var pair in edgeMatchings)
            {
                if (pair.Value.Tag != null)
                {
                    // The leftover new edge takes the old edge's ID. If several old edges pick the
                    // same new edge, the last one in dictionary order overwrites the earlier ones.
                    pair.Value.Tag.swID = pair.Key.swID;
                    otherBodyIwEdgeToCenter[pair.Value.Tag.Center] = pair.Value.Tag.swID;
                }

                // The old edge's centre is added to the lookup even when no candidate was chosen.
                // That way SW edges near a vanished edge's old position still resolve to its ID.
                if (!otherBodyIwEdgeToCenter.ContainsKey(pair.Key.Center))
                {
                    otherBodyIwEdgeToCenter.Add(pair.Key.Center, pair.Key.swID);
                }
            }

            for (int i = 0; i < unMatchedTags.Size; i++)
            {
                // An unmatched edge gets a fresh ID only when its centre has no entry yet. An edge
                // already picked by a fuzzy match keeps the ID set just above.
                if (!otherBodyIwEdgeToCenter.ContainsKey(unMatchedTags[i].Center))
                {
                    //This edge is all new, give it a new tag ID
                    unMatchedTags[i].swID = initialTags.NextAvailableEdgeID++;
                    otherBodyIwEdgeToCenter.Add(unMatchedTags[i].Center, unMatchedTags[i].swID);
                }
            }

            // Same as for faces: the edge counter carries forward so that new edge IDs stay unique
            // across remaps.
            newTags.NextAvailableEdgeID = initialTags.NextAvailableEdgeID;

            MapSWEdges(otherBody, otherBodyIwEdgeToCenter);
        }
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Given an IwBrep and a Body2 that need to have their geometry changed, produce a new
        /// tag map for both the Brep and Body2 to their previously known initial
        /// references. This doesn't follow the same book-keeping of remap exactly, it just maps to existing ids.
        /// </summary>
        /// <param name="body">The SW body to definitely remap</param>
        /// <param name="currentTags">The original tagging</param>
        public static void RemapToSameBody(Body2 body, IwBrepTags currentTags)
        {
            // Only faces are remapped here. The IDs come straight from the stored centres with no
            // renumbering, and edges are left untouched.
            var otherBodyIwFcToCenter = new Dictionary<IwVector3d, int>();
            foreach (var faceTag in currentTags.BackFaceTags)
            {
                if (!otherBodyIwFcToCenter.ContainsKey(faceTag.FaceCenter))
                {
                    otherBodyIwFcToCenter.Add(faceTag.FaceCenter, faceTag.swID);
                }
            }

            MapSWFaces(body, otherBodyIwFcToCenter);
        }
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Computes the distances between the keys and the given point, returning
        /// the index of the key that is the smallest distance away, or -1 if there are no keys.
        /// </summary>
        /// <param name="center">The point to search for</param>
        /// <param name="centerKeys">The collection of centers to check</param>
        static int FindClosestMatchingKey(IwVector3d center, IwTArray<IwVector3d> centerKeys)
        {
            double dist = IwMath.BigDouble;

            // With no keys the result is -1, and callers treat that as a failed assertion.
            if (centerKeys.Size > 0)
            {
                var m_index = -1;
                for (int i = 0; i < centerKeys.Size; i++)
                {
                    var distCheck = centerKeys[i].DistanceBetweenSquared(center);
                    if (distCheck < dist)
                    {
                        dist = distCheck;
                        m_index = i;
                        // Stops early on an effectively exact hit. The comparison uses squared
                        // distances, so the zero tolerance is squared as well.
                        if (dist <= IwMath.EffectiveZeroSquared) break;
                    }
                }

                return m_index;
            }

            return -1;
        }
        //------------------------------------------------------------------------------------
        //Face Tagging methods
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Builds an array of edge tags that are new to the brep.
        /// </summary>
        static void FillEdgeInfo(IwBrepTags brepTags, IwFace face, BackwardsFaceTagging tag, bool setSWID)
        {
            var edgeArray = new IwTArray<IwEdge>();
            face.GetEdges(edgeArray);
            foreach (var edge in edgeArray)
            {
                //Find the edge midpoint 
                if (!brepTags.Edges.FindElement(edge, out var index))
                {
                    var newEdgeToAssociate = new BackwardsEdgeTagging();

                    // The edge tag's centre is the point at parameter .5 and is compared against
                    // SW midpoints in MapSWEdges.
                    edge.EvaluatePoint(.5, out var edgePoint);
                    newEdgeToAssociate.Center = edgePoint;

                    newEdgeToAssociate.StartPoint = edge.StartVertex.Point;
                    newEdgeToAssociate.EndPoint = edge.EndVertex.Point;
                    if (setSWID)
                    {
                        newEdgeToAssociate.swID = brepTags.NextAvailableEdgeID++;
                    }

                    brepTags.Edges.Add(edge);
                    brepTags.BackEdgeTags.Add(newEdgeToAssociate);
                    index = brepTags.BackEdgeTags.Size - 1;

                }
                brepTags.BackEdgeTags[index].ControlIDs.UnionWith(tag.ControlIDs);
            }
        }
        //------------------------------------------------------------------------------------
        //SolidWorks face methods
        //------------------------------------------------------------------------------------
        static void MapSWFaces(Body2 body, Dictionary<IwVector3d, int> faceCenters)
        {
            // A null body is skipped silently, so the Iw side tags are still updated without any
            // SW IDs being written.
            if (body == null) return;

            object[] swFaceArray = body.GetFaces();
            if (swFaceArray != null)
            {
                //Loop through all faces, mapping appropriately.
                var centers = faceCenters.Keys.ToIwTArray();
                for (int i = 0; i < swFaceArray.Length; i++)
                {
                    var face = swFaceArray[i] as Face2;
                    face.GetSurface();

                    var center = FindCenterOfSWFace(face);

                    //Find the closest match in the initial body center list
                    var matchIndex = FindClosestMatchingKey(center, centers);
                    if (matchIndex >= 0)
                    {
                        var matchedCenter = centers[matchIndex];
                        //Set SW face's userID to that of the closest matched initial face.
                        face.SetFaceId(faceCenters[matchedCenter]);
                        face.GetFaceId();
                    }
                    else
                    {
                        IwAssert.Fails();
                    }
                }
            }
            else
            {
                IwAssert.Fails();
            }
        }

        //------------------------------------------------------------------------------------
        //Edge Tagging methods
        //------------------------------------------------------------------------------------
        static void MapSWEdges(Body2 body, Dictionary<IwVector3d, int> edgeCenters)
        {
            if (body == null) return;

            object[] swEdgeArray = body.GetEdges();
            if (swEdgeArray != null)
            {
                var centers = edgeCenters.Keys.ToIwTArray();
                //Loop through all edges, mapping appropraitely

                for (int i = 0; i < swEdgeArray.Length; i++)
                {
                    var edge = swEdgeArray[i] as Edge;
                    var paramData = edge.GetCurveParams3();
                    var tag = new BackwardsEdgeTagging();

                    // Evaluates the edge at the midpoint of its parameter range, for example (10 -
                    // 2) / 2 + 2 = 6. This mirrors the .5 evaluation used on the Iw side.
                    double[] edgePoint = edge.Evaluate2((paramData.UMaxValue - paramData.UMinValue) / 2 + paramData.UMinValue, 0);
                    var point = new IwVector3d(edgePoint[0], edgePoint[1], edgePoint[2]);
                    var matchIndex = FindClosestMatchingKey(point, centers);

                    if (matchIndex >= 0)
                    {
                        var edgeCenterKey = centers[matchIndex];
                        var idToSet = edgeCenters[edgeCenterKey];
                        edge.SetId(idToSet);
                        IwgfxInterface.DrawString(idToSet.ToString(), point);
                    }
                    else
                    {
                        IwAssert.Fails();
                    }
                }
            }
        }

        /// <summary>
        /// Takes a given SolidWorks face, returns the point at the middle of its UV bounds.
        /// </summary>
        static IwVector3d FindCenterOfSWFace(Face2 face)
        {
            var surface = face.GetSurface() as Surface;
            double[] uvBounds = face.GetUVBounds();
            // GetUVBounds returns uMin, uMax, vMin, vMax in that order. The midpoint is taken from
            // the face's trimmed bounds here, while the Iw side uses the surface's full domain, so
            // the two centres can differ on trimmed faces.
            var uMidPoint = ((uvBounds[1] - uvBounds[0]) / 2) + uvBounds[0];
            var vMidPoint = ((uvBounds[3] - uvBounds[2]) / 2) + uvBounds[2];
            double[] surfPointArray = surface.Evaluate(uMidPoint, vMidPoint, 0, 0);
            return new IwVector3d(surfPointArray[0], surfPointArray[1], surfPointArray[2]);
        }

        //------------------------------------------------------------------------------------
        //Iw Face Mapping
        //------------------------------------------------------------------------------------

        /// <summary>
        /// Takes a given Iw face, returns the point at the middle of its surface's UV domain.
        /// </summary>
        static IwVector3d FindCenterOfIWFace (IwFace face)
        {
            IwVector3d center;
            IwSurface surf = face.GetSurface();
            IwUVDomain domain = surf.GetUVDomain();
            // The centre is the surface point at the middle of the UV domain. It can lie off the
            // face itself when the face is trimmed.
            surf.EvaluatePoint(domain.Evaluate(.5, .5), out center);
            return center;
        }
        //------------------------------------------------------------------
        /// <summary>
        /// Used by remapping edges, helps determine which edge tag is more likely the same
        /// </summary>
        class EdgeMatching
        {
            public int NumberMatches;
            public int LastNumberMatches;
            /// <summary>
            /// The distances start at BigDouble so that the first candidate beats all three.
            /// </summary>
            public double CenterDist = IwMath.BigDouble;
            public double StartDist = IwMath.BigDouble;
            public double EndDist = IwMath.BigDouble;
            public BackwardsEdgeTagging Tag;


            public override string ToString()
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("Center: ");
                sb.Append(CenterDist);
                sb.Append(" Start: ");
                sb.Append(StartDist);
                sb.Append(" End: ");
                sb.Append(EndDist);
                return sb.ToString();
            }
        }
    }
}
