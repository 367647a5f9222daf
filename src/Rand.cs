/*
 * Provides a random source that counts its calls, three shared instances named meta, core and
 * view, and a weighted index picker. Weights turns its weights into probabilities that sum to one.
 * GetIndex walks a running total of those probabilities to map a value to an index. Rand wraps
 * System.Random, and Use advances the generator without adding to the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Weights {
        float[] _weights;

        public float[] weights {
            get {
                return _weights;
            }
            set {
                _weights = value;
                _probabilities = NormalizeWeights (_weights);
            }
        }

        /// <summary>
        /// Recomputed from _weights only when the array is assigned, not when its elements are
        /// changed in place.
        /// </summary>
        float[] _probabilities;

        public Weights(params float[] weights) {
            this.weights = weights;
        }

        /// <summary>
        /// With weights 1 and 3, the probabilities are 0.25 and 0.75, so x=0.2 gives index 0 and
        /// x=0.5 gives index 1; any x not above the first probability gives 0.
        /// </summary>
        public int GetIndex(float x) {
            var lastAccumulatedProbability = _probabilities [0];

            int index = 0;
            while (x > lastAccumulatedProbability) {
                lastAccumulatedProbability += _probabilities [++index];
            }
            return index;
        }

        static float[] NormalizeWeights(float[] unnormalized) {
            float sum = unnormalized.Sum ();

            float[] normalized = new float[unnormalized.Length];
            for (int i = 0; i < unnormalized.Length; i++) {
                var x = unnormalized [i];
                normalized[i] = x / sum;
            }
            return normalized;
        }
}

public static class GameRandom {
    /// <summary>
    /// These three properties stay null until a caller assigns them.
    /// </summary>
    public static Rand meta { get; set; }
    public static Rand core { get; set; }
    public static Rand view { get; set; }
}

public class Rand {
    readonly System.Random _random;

    int _seed;

    public int seed {
        get {
            return _seed;
        }
    }

    /// <summary>
    /// Counts calls made through RandomInt, RandomFloat and RandomBool, and through RandomElement
    /// by way of RandomInt; Use does not add to it.
    /// </summary>
    int _calls;

    public int calls {
        get {
            return _calls;
        }
    }

    public System.Random random {
        get {
            return _random;
        }
    }

    public Rand(int seed) {
            _seed = seed;
            _random = new System.Random (seed);
            _calls = 0;
    }

    /// <summary>
    /// Without a seed, System.Random picks its own seed and the seed property stays 0.
    /// </summary>
    public Rand() {
        _random = new System.Random ();
        _calls = 0;
    }

    /// <summary>
    /// max is exclusive, so RandomInt(0, 3) returns 0, 1 or 2.
    /// </summary>
    public virtual int RandomInt(int min, int max) {
        _calls++;
        return _random.Next (min, max);
    }

    public virtual float RandomFloat() {
        _calls++;
        return (float)_random.NextDouble ();
    }

    public bool RandomBool() {
        _calls++;
        // True when the draw is at least 0.5, which happens about half the time.
        return _random.NextDouble () >= 0.5;
    }

    /// <summary>
    /// The list must be non-empty; an index from 0 to Count-1 is drawn, and that draw adds one to
    /// the call count.
    /// </summary>
    public T RandomElement<T>(IList<T> list) {
        return list [RandomInt (0, list.Count)];
    }

    /// <summary>
    /// Draws and discards x values; when x is zero or negative, nothing happens.
    /// </summary>
    public void Use(int x) {
        for (int i = 0; i < x; i++) {
            _random.NextDouble ();
        }
    }
}
