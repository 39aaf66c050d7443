/*
 * Defines the serializable data that Unity stores in an editable asset for island generation.
 * IslandConfig holds the global terrain, noise, mask and placement values. It also keeps three
 * lists of per-object descriptions for clutter, trees and detail textures. Each description class
 * repeats IslandConfig's shared placement fields for its kind, such as splat flags, slope limit,
 * scale pair and offset, so every object carries its own copy. The only logic is OnEnable, which
 * writes fixed splat heights each time the asset is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleCrafters
{
    [Serializable]
    public class ClutterDescription
    {
        public GameObject clutterObj;
        public Vector3 offset;

        /// <summary>
        /// HideInInspector keeps this flag out of the Inspector. Unity still serializes it as a
        /// public field, so the open state is saved with the asset.
        /// </summary>
        [HideInInspector]
        public bool foldout;
        /// <summary>
        /// 1 &lt;&lt; 2 evaluates to 4, so the default mask sets only bit 2. The same default is
        /// used for every splatFlags field below.
        /// </summary>
        public int splatFlags = 1 << 2;
        public ColliderType colliderType = ColliderType.Box;
        public bool alignWithNormal = true;
        public float maxSlope = 5f;
        public float scaleX = 0.9f;
        public float scaleY = 1.1f;
    }
    [Serializable]
    public class TreeDescription
    {
        public GameObject treeObj;
        public Vector3 offset;

        [HideInInspector]
        public bool foldout;
        public float bendFactor = 0.1f;
        public int splatFlags = 1 << 2;
        public float scaleX = 0.9f;
        public float scaleY = 1.1f;
        public float maxSlope = 15f;
    }
    [Serializable]
    public class DetailDescription
    {
        public Texture2D detailTex;
        public int density;
        public float bendFactor;

        [HideInInspector]
        public bool foldout;
        public bool billboard = true;
        public int splatFlags = 1 << 2;
        public float maxSlope = 22.5f;
        public float scaleX = 0.9f;
        public float scaleY = 1.1f;
        public float noise = 0.5f;
        public float noiseScale = 50f;
    }

    [Serializable]
    public class IslandConfig : ScriptableObject
    {
        public string islandName = "New Island";

        // terrain size
        public Vector3 terrainSize = new Vector3(1024, 128, 1024);

        // noise seed
        public int seed = 409909; // 6 digit number
        public bool randomSeed = true;

        // height map properties
        public int bumps = 1000;
        public float beachSize = 0.1f;
        public float mountainHeight = 0.5f;
        public float mountainClustering = 10f;
        public int smoothIter = 10;

        // initial island mask properties
        public float heightRangeX = 0.65f;
        public float heightRangeY = 1f;
        public float clustering = 2f;
        public int margin = 1;

        // final terrain properties
        public float wallHeight = 0.1f;
        public float islandSize = 0.55f;

        // clutter properties
        public int clutterAmount = 100;
        public int clutterSplatFlags = 1 << 2;
        public bool clutterAlign = true;
        public float clutterScaleX = 0.9f;
        public float clutterScaleY = 1.1f;
        public float clutterSlope = 22.5f;
        /// <summary>
        /// Unlike ClutterDescription.colliderType, this has no initializer, so it starts at the
        /// enum's zero value rather than Box.
        /// </summary>
        public ColliderType clutterColliderType;
        /// <summary>
        /// With no initializer, the offset starts at Vector3.zero, as do treeOffset and the
        /// per-object offsets.
        /// </summary>
        public Vector3 clutterOffset;
        /// <summary>
        /// The initializer creates exactly four slots, which OnEnable fills by index.
        /// </summary>
        public float[] splatHeights = new float[4];

        // description of individual clutter objects
        public List<ClutterDescription> clutterObjects = new List<ClutterDescription>();

        // tree properties
        public int treeAmount = 1000;
        public float treeBendFactor = 0.1f;
        public int treeSplatFlags = 1 << 2;
        public float treeDensity = 16f;
        public float treeMaxSlope = 15f;
        public float treeScaleX = 0.9f;
        public float treeScaleY = 1.1f;
        public Vector3 treeOffset;

        // description of individual trees
        public List<TreeDescription> treeDescriptions = new List<TreeDescription>();

        // detail properties
        public int detailSplatFlags = 1 << 2;
        public bool detailBillboard = true;
        public int detailDensity = 8;
        public float detailMaxSlope = 22.5f;
        public float detailScaleX = 0.9f;
        public float detailScaleY = 1.1f;
        public float detailNoise = 0.5f;
        public float detailNoiseScale = 50f;

        // description of individual details
        public List<DetailDescription> detailDescriptions = new List<DetailDescription>();

        public bool treesDefaultFoldout;
        public bool detailDefaultFoldout;
        public bool clutterDefaultFoldout;

        /// <summary>
        /// Unity calls OnEnable when the asset is created or loaded, so these four constants
        /// replace any splat heights serialized into or edited on the asset. It writes indices 0 to
        /// 3, so it needs splatHeights to hold at least four entries.
        /// </summary>
        private void OnEnable()
        {
            splatHeights[0] = 0.05f;
            splatHeights[1] = 0.1f;
            splatHeights[2] = 1f;
            splatHeights[3] = 22.5f;
        }

    }
}
