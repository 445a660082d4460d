/*
 * Keeps a list of saved graph settings, each found by its ZgcName, which holds a
 * SignalViewDiagrams member name. Lookups by string or enum scan the list for the first entry with
 * a matching non-blank name. Verify is the main entry point. It makes sure a graph for a diagram
 * exists and has the expected number of curves, or removes the graph when the diagram is switched
 * off. New curves get colors and visibility from the diagram name, and surplus curves are dropped
 * from the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareLia.ComponentModel;

#nullable enable

namespace QuareLia.DataManager
{
    public class ListSaveAndLoadZedGraphs : List<SaveAndLoadZedGraphs>
    {
        /// <summary>
        /// Returns null instead of throwing when no entry carries the name, so callers must check
        /// the result.
        /// </summary>
        public SaveAndLoadZedGraphs? this[string name]
        {
            get
            {
                var index = this.IndexByName(name);
                if (index >= 0)
                {
                    return base[index];
                }
                return null;
            }
        }

        /// <summary>
        /// Matches on the enum member name from ToString, the same text that InitialZedgraphData
        /// stores in ZgcName.
        /// </summary>
        public SaveAndLoadZedGraphs? this[Enum name]
        {
            get
            {
                return this[name.ToString()];
            }
        }

        /// <summary>
        /// Linear search with an ordinal, case-sensitive comparison; if names repeat, the first
        /// match wins. Entries with a null or blank ZgcName are skipped, so a blank name always
        /// yields -1.
        /// </summary>
        public int IndexByName(string name)
        {
            for (var i = 0; i < this.Count; i++)
            {
                if (!string.IsNullOrWhiteSpace(this[i].ZgcName) && this[i].ZgcName == name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// When the name is absent, null is handed to List.Remove, which returns false as long as
        /// the list holds no null entries.
        /// </summary>
        public bool Remove(Enum name)
        {
            return base.Remove(this[name]!);
        }

        public bool Remove(string name)
        {
            return base.Remove(this[name]!);
        }

        public void RemoveAt(Enum name)
        {
            RemoveAt(name.ToString());
        }

        /// <summary>
        /// The name must be present: a missing name gives index -1, and List.RemoveAt throws
        /// ArgumentOutOfRangeException for it.
        /// </summary>
        public void RemoveAt(string name)
        {
            base.RemoveAt(IndexByName(name));
        }

        /// <summary>
        /// Builds a new entry named after the enum member but does not add it to the list; Verify
        /// does that.
        /// </summary>
        internal SaveAndLoadZedGraphs InitialZedgraphData(SignalViewDiagrams zgcIndex, string title, int signalCount = -1)
        {
            var graph = new SaveAndLoadZedGraphs() { ZgcName = zgcIndex.ToString(), ZgcTitle = title };

            signalCount = Utilities.GetCountSignals(zgcIndex, signalCount);

            InitialZedgraphCurveList(graph, zgcIndex, signalCount);

            return graph;
        }


        private void InitialZedgraphCurveList(SaveAndLoadZedGraphs zedGraph, SignalViewDiagrams zgcIndex, int signalCount)
        {
            // Difference between the target curve count and the curves already present; a target
            // of -1 is first resolved through Utilities.GetCountSignals. Example: a target of 5
            // with 3 curves gives 2 to add, and with 7 curves gives -2, so two are removed.
            signalCount = (signalCount == -1 ? Utilities.GetCountSignals(zgcIndex, -1) : signalCount) - zedGraph.CurveList.Count;
            if (signalCount > 0)
            {
                int index = -1;
                var color = System.Drawing.SystemColors.Control;
                for (int i = 0; i < signalCount; i++)
                {
                    // Digital diagrams use one color for every curve; this test comes first, so it
                    // wins over the other name tests.
                    if (zgcIndex.ToString().Contains("ZgcDigital"))
                    {
                        color = Constants.BinaryColor;
                    }
                    else
                    {
                        // Colors cycle over three constants by i modulo 3. i counts only the
                        // curves added in this call, so growing a list from 3 to 5 colors the new
                        // pair like positions 0 and 1.
                        index = i;
                        if (zgcIndex.ToString().Contains("ZgcBinaryInput"))
                        {
                            // For binary-input diagrams the numeric suffix of the name replaces i,
                            // so every curve of that graph shares one color: "ZgcBinaryInput4"
                            // gives 4 % 3 = 1, SignalColor2. If the suffix does not parse,
                            // TryParse leaves 0, giving SignalColor1.
                            int.TryParse(zgcIndex.ToString().Replace("ZgcBinaryInput", ""), out index);
                        }
                        switch (index % 3)
                        {
                            case 0:
                                color = Constants.SignalColor1;
                                break;
                            case 1:
                                color = Constants.SignalColor2;
                                break;
                            default:
                                color = Constants.SignalColor3;
                                break;
                        }
                    }
                    // Curves of diagrams whose name contains "ZgcSignals" start hidden; all others
                    // start visible.
                    zedGraph.CurveList.Add(new SaveAndLoadCurves() { color = color, Visibility = !zgcIndex.ToString().Contains("ZgcSignals") });
                }
            }
            else if (signalCount < 0)
            {
                signalCount = Math.Abs(signalCount);
                for (int i = 0; i < signalCount; i++)
                {
                    // Removes from the end, so the first curves and their settings are kept.
                    zedGraph.CurveList.RemoveAt(zedGraph.CurveList.Count - 1);
                }
            }
        }

        public SaveAndLoadZedGraphs? Verify(SignalViewDiagrams name, bool state, int signalCount = -1)
        {
            return Verify(name, name.GetDescription(), state, signalCount);
        }

        /// <summary>
        /// With state true, a missing graph is created and appended, and the curve list is then
        /// reconciled with signalCount in either case. With state false, any existing graph is
        /// removed. Returns the graph left in the list, or null.
        /// </summary>
        public SaveAndLoadZedGraphs? Verify(SignalViewDiagrams zgcIndex, string title, bool state, int signalCount = -1)
        {
            var zedGraph = this[zgcIndex];

            if (state)
            {
                if (zedGraph is null)
                {
                    zedGraph = InitialZedgraphData(zgcIndex, title, signalCount);
                    Add(zedGraph);
                }
                InitialZedgraphCurveList(zedGraph, zgcIndex, signalCount);
            }
            else if (zedGraph is object)
            {
                base.Remove(zedGraph);
                zedGraph = null;
            }

            return zedGraph;
        }
    }
}
