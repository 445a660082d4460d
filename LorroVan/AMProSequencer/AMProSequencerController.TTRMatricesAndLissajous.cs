/*
 * Maps transformer vector-group strings such as "YD5" or "DD10" to fixed 3x3 matrices whose
 * entries are only -1, 0 or 1, and sets up the ZedGraph curves and markers used for a Lissajous
 * plot. The three matrix lookups read no fields; each builds and returns a new matrix from the
 * string alone, and all three accept the same set of strings. CalculateLissajousValuesByTime takes
 * the first two signals of SignalViewData.OperationList[0] at time t, scales them and picks a
 * display format, producing the X and Y pair. The two Initial methods only assign curve fields
 * (Lissajous_lineItem, SaturationCurve, the circle and knee markers); they neither read those
 * fields nor attach them to a pane.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Builds a 3x3 signed permutation for the group: each filled row and each column holds
        /// exactly one entry of 1 or -1 and zeros elsewhere. Because of that, the transpose of any
        /// matrix returned for a known group is also its inverse. Read as M·v on a column vector
        /// [a,b,c], each case reorders the three entries and flips some signs. The D-prefixed
        /// groups (DY, DZ) and every Z-type group map to the identity here, unlike in the two
        /// AnalogOutput methods below.
        /// </summary>
        public Matrix MatrixTTR_BinaryInput_W2(string VectorGroup)
        {
            // A new Matrix is built on every call, so a caller can change the result without
            // affecting later calls. For a string that matches no case, it comes back with
            // whatever contents the constructor gave it.
            Matrix MatrixTTR_BinaryInput_W2 = new Matrix(3, 3);
            // The switch compares strings exactly and case-sensitively, so "yd1" or " YD1" fall
            // through without error. A null VectorGroup also matches no case and returns the
            // untouched matrix.
            switch (VectorGroup)
            {
                // Y and Yn primaries share a matrix at each clock number; only the middle entry is
                // negated: [a,b,c] becomes [a,-b,c].
                case "YD1":
                case "YnD1":
                    MatrixTTR_BinaryInput_W2[0, 0] = 1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = -1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = 1;
                    break;
                // Worked example: [a,b,c] becomes [b,-c,-a]; with [1,2,3] the result is [2,-3,-1].
                case "YD3":
                case "YnD3":
                    MatrixTTR_BinaryInput_W2[0, 0] = 0;
                    MatrixTTR_BinaryInput_W2[0, 1] = 1;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = -1;
                    MatrixTTR_BinaryInput_W2[2, 0] = -1;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    break;
                // Each entry moves one place forward with the last one negated: [a,b,c] becomes
                // [c,a,-b], so [1,2,3] gives [3,1,-2].
                case "YD5":
                case "YnD5":
                    MatrixTTR_BinaryInput_W2[0, 0] = 0;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 1;
                    MatrixTTR_BinaryInput_W2[1, 0] = 1;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = -1;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    break;
                // Rows are set in the order 0, 2, 1 here, yet all nine entries are still written
                // before the break. The result for [a,b,c] is [-a,-c,b].
                case "YD7":
                case "YnD7":
                    MatrixTTR_BinaryInput_W2[0, 0] = -1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 1;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = -1;
                    break;
                // [a,b,c] becomes [-b,c,a]; with [1,2,3] that is [-2,3,1].
                case "YD9":
                case "YnD9":
                    MatrixTTR_BinaryInput_W2[0, 0] = 0;
                    MatrixTTR_BinaryInput_W2[0, 1] = -1;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = 1;
                    MatrixTTR_BinaryInput_W2[2, 0] = 1;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    break;
                // [a,b,c] becomes [-c,-a,b], the same entries that DD10 uses further down.
                case "YD11":
                case "YnD11":
                    MatrixTTR_BinaryInput_W2[0, 0] = 0;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = -1;
                    MatrixTTR_BinaryInput_W2[1, 0] = -1;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 1;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    break;
                // Every group listed here gets the identity, so [a,b,c] passes through unchanged.
                // This includes all DY, DZ, YZ and IAI groups as well as the Y-Y groups at 0 and
                // at 6, except YnYn6, which has its own case.
                case "YY0":
                case "YnY0":
                case "YYn0":
                case "YnYn0":
                case "DY1":
                case "DY3":
                case "DY5":
                case "DY7":
                case "DY9":
                case "DY11":
                case "DYn1":
                case "DYn3":
                case "DYn5":
                case "DYn7":
                case "DYn9":
                case "DYn11":
                case "YY6":
                case "YnY6":
                case "YYn6":
                case "YnZn1":
                case "YnZn3":
                case "YnZn5":
                case "YnZn7":
                case "YnZn9":
                case "YnZn11":
                case "YZn1":
                case "YZn3":
                case "YZn5":
                case "YZn7":
                case "YZn9":
                case "YZn11":
                case "DZn0":
                case "DZn2":
                case "DZn4":
                case "DZn6":
                case "DZn8":
                case "DZn10":
                case "DZ0":
                case "DZ2":
                case "DZ4":
                case "DZ6":
                case "DZ8":
                case "DZ10":
                case "YnZ1":
                case "YnZ3":
                case "YnZ5":
                case "YnZ7":
                case "YnZ9":
                case "YnZ11":
                case "YZ1":
                case "YZ3":
                case "YZ5":
                case "YZ7":
                case "YZ9":
                case "YZ11":
                case "IAI0":
                case "IAI6":
                    MatrixTTR_BinaryInput_W2[0, 0] = 1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = 1;
                    break;
                // YnYn6 is the only group that negates all three entries: [a,b,c] becomes
                // [-a,-b,-c].
                case "YnYn6":
                    MatrixTTR_BinaryInput_W2[0, 0] = -1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = -1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = -1;
                    break;
                // Only the first entry is negated: [1,2,3] becomes [-1,2,3].
                case "DD0":
                    MatrixTTR_BinaryInput_W2[0, 0] = -1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = 1;
                    break;
                case "DD2":
                    MatrixTTR_BinaryInput_W2[0, 0] = -1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = 1;
                    break;
                // The same entries as the YD5 case: [a,b,c] becomes [c,a,-b].
                case "DD4":
                    MatrixTTR_BinaryInput_W2[0, 0] = 0;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 1;
                    MatrixTTR_BinaryInput_W2[1, 0] = 1;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = -1;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    break;
                // The first and last entries are negated: [1,2,3] becomes [-1,2,-3]. The DD8 case
                // below fills the same values.
                case "DD6":
                    MatrixTTR_BinaryInput_W2[0, 0] = -1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = -1;
                    break;
                case "DD8":
                    MatrixTTR_BinaryInput_W2[0, 0] = -1;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = 0;
                    MatrixTTR_BinaryInput_W2[1, 0] = 0;
                    MatrixTTR_BinaryInput_W2[1, 1] = 1;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 0;
                    MatrixTTR_BinaryInput_W2[2, 2] = -1;
                    break;
                // The same entries as the YD11 case: [a,b,c] becomes [-c,-a,b].
                case "DD10":
                    MatrixTTR_BinaryInput_W2[0, 0] = 0;
                    MatrixTTR_BinaryInput_W2[0, 1] = 0;
                    MatrixTTR_BinaryInput_W2[0, 2] = -1;
                    MatrixTTR_BinaryInput_W2[1, 0] = -1;
                    MatrixTTR_BinaryInput_W2[1, 1] = 0;
                    MatrixTTR_BinaryInput_W2[1, 2] = 0;
                    MatrixTTR_BinaryInput_W2[2, 0] = 0;
                    MatrixTTR_BinaryInput_W2[2, 1] = 1;
                    MatrixTTR_BinaryInput_W2[2, 2] = 0;
                    break;
            }

            return MatrixTTR_BinaryInput_W2;
        }

        /// <summary>
        /// Returns one of only three distinct matrices: the identity, diag(-1,1,1), or a cyclic
        /// signed permutation that turns [a,b,c] into [-c,a,-b]. The identity covers all Y-primary
        /// groups, all DZ groups and IAI. Every DD group and DY3, DY5 and DY11 get diag(-1,1,1).
        /// DY1, DY7 and DY9 get the cyclic one. Only D-prefixed strings ever produce something
        /// other than the identity.
        /// </summary>
        public Matrix MatrixTTR_AnalogOutput_W1(string VectorGroup)
        {
            // A fresh matrix on every call; an unmatched or null string returns it unfilled, in
            // the same way as the binary-input lookup.
            Matrix MatrixTTR_AnalogOutput_W1 = new Matrix(3, 3);
            switch (VectorGroup)
            {
                // [a,b,c] becomes [-c,a,-b]; with [1,2,3] the result is [-3,1,-2]. DY7 and DY9
                // below fill exactly the same nine values.
                case "DY1":
                case "DYn1":
                    MatrixTTR_AnalogOutput_W1[0, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = -1;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = -1;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 0;

                    break;
                // Only the first entry is negated: [1,2,3] becomes [-1,2,3]. DY5 and DY11 fill the
                // same values.
                case "DY3":
                case "DYn3":
                    MatrixTTR_AnalogOutput_W1[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 1;
                    break;
                case "DY5":
                case "DYn5":
                    MatrixTTR_AnalogOutput_W1[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 1;
                    break;
                case "DY7":
                case "DYn7":
                    MatrixTTR_AnalogOutput_W1[0, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = -1;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = -1;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 0;
                    break;
                case "DY9":
                case "DYn9":
                    MatrixTTR_AnalogOutput_W1[0, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = -1;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = -1;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 0;
                    break;
                case "DY11":
                case "DYn11":
                    MatrixTTR_AnalogOutput_W1[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 1;
                    break;
                // All groups whose first winding is Y or Yn, every DZ and DZn group, and both IAI
                // strings get the identity, so [a,b,c] is returned unchanged.
                case "YD1":
                case "YD3":
                case "YD5":
                case "YD7":
                case "YD9":
                case "YD11":
                case "YnY0":
                case "YnD1":
                case "YnD3":
                case "YnD5":
                case "YnD7":
                case "YnD9":
                case "YnD11":
                case "YYn0":
                case "YnYn0":
                case "YY6":
                case "YnY6":
                case "YYn6":
                case "YnYn6":
                case "DZn0":
                case "DZn2":
                case "DZn4":
                case "DZn6":
                case "DZn8":
                case "DZn10":
                case "DZ0":
                case "DZ2":
                case "DZ4":
                case "DZ6":
                case "DZ8":
                case "DZ10":
                case "YY0":
                case "YnZn1":
                case "YnZn3":
                case "YnZn5":
                case "YnZn7":
                case "YnZn9":
                case "YnZn11":
                case "YZn1":
                case "YZn3":
                case "YZn5":
                case "YZn7":
                case "YZn9":
                case "YZn11":
                case "YnZ1":
                case "YnZ3":
                case "YnZ5":
                case "YnZ7":
                case "YnZ9":
                case "YnZ11":
                case "YZ1":
                case "YZ3":
                case "YZ5":
                case "YZ7":
                case "YZ9":
                case "YZ11":
                case "IAI0":
                case "IAI6":

                    MatrixTTR_AnalogOutput_W1[0, 0] = 1;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 1;
                    break;
                // The DD groups are split across two case blocks, but both blocks write
                // diag(-1,1,1), so every DD string yields [-a,b,c].
                case "DD0":
                case "DD8":
                    MatrixTTR_AnalogOutput_W1[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 1;
                    break;
                case "DD2":
                case "DD4":
                case "DD6":
                case "DD10":
                    MatrixTTR_AnalogOutput_W1[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1[2, 2] = 1;
                    break;
            }
            return MatrixTTR_AnalogOutput_W1;
        }

        /// <summary>
        /// Each filled non-identity row holds one +1 and one -1, so each output is the difference
        /// of two inputs. Every row and every column of those matrices sums to zero. As a result, a
        /// vector with equal entries, for example [1,1,1], maps to [0,0,0], and these matrices have
        /// no inverse. Pairs differ only in sign: DY7 is minus DY1, DY5 is minus DY11 and DY9 is
        /// minus DY3. All DD groups reuse the DY11 values, and every other group gets the identity.
        /// </summary>
        public Matrix MatrixTTR_AnalogOutput_W1_SinglePhase(string VectorGroup)
        {

            // For any unmatched string it returns the matrix exactly as the Matrix constructor
            // left it.
            Matrix MatrixTTR_AnalogOutput_W1_SinglePhase = new Matrix(3, 3);
            switch (VectorGroup)
            {
                // [a,b,c] becomes [a-c, b-a, c-b]; with [5,2,1] the result is [4,-3,-1], whose
                // entries sum to zero as every output of this matrix does.
                case "DY1":
                case "DYn1":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 1;


                    break;
                // [a,b,c] becomes [b-c, c-a, a-b]; with [5,2,1] that gives [1,-4,3].
                case "DY3":
                case "DYn3":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 0;

                    break;
                // [a,b,c] becomes [b-a, c-b, a-c], the negation of the DY11 result; with [5,2,1]
                // it gives [-3,-1,4].
                case "DY5":
                case "DYn5":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = -1;

                    break;
                // Every entry is the negation of the DY1 case, so [5,2,1] becomes [-4,3,1].
                case "DY7":
                case "DYn7":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = -1;


                    break;
                // The negation of the DY3 case: [a,b,c] becomes [c-b, a-c, b-a], so [5,2,1] gives
                // [-1,4,-3].
                case "DY9":
                case "DYn9":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 0;

                    break;
                // [a,b,c] becomes [a-b, b-c, c-a]; with [5,2,1] the result is [3,1,-4]. The DD
                // cases below write these same nine values.
                case "DY11":
                case "DYn11":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 1;

                    break;
                // Groups listed here keep each entry as is (identity), so no differences are
                // formed and [5,2,1] stays [5,2,1].
                case "YD1":
                case "YD3":
                case "YD5":
                case "YD7":
                case "YD9":
                case "YD11":
                case "YnY0":
                case "YnD1":
                case "YnD3":
                case "YnD5":
                case "YnD7":
                case "YnD9":
                case "YnD11":
                case "YYn0":
                case "YnYn0":
                case "YY6":
                case "YnY6":
                case "YYn6":
                case "YnYn6":
                case "YnZn1":
                case "YnZn3":
                case "YnZn5":
                case "YnZn7":
                case "YnZn9":
                case "YnZn11":
                case "YZn1":
                case "YZn3":
                case "YZn5":
                case "YZn7":
                case "YZn9":
                case "YZn11":
                case "DZn0":
                case "DZn2":
                case "DZn4":
                case "DZn6":
                case "DZn8":
                case "DZn10":
                case "DZ0":
                case "DZ2":
                case "DZ4":
                case "DZ6":
                case "DZ8":
                case "DZ10":
                case "YY0":
                case "YnZ1":
                case "YnZ3":
                case "YnZ5":
                case "YnZ7":
                case "YnZ9":
                case "YnZ11":
                case "YZ1":
                case "YZ3":
                case "YZ5":
                case "YZ7":
                case "YZ9":
                case "YZ11":
                case "IAI0":
                case "IAI6":

                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 1;
                    break;
                // The DD strings are split over two case blocks that write identical differencing
                // matrices, so [a,b,c] becomes [a-b, b-c, c-a] for every DD group.
                case "DD0":
                case "DD8":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 1;

                    break;
                case "DD2":
                case "DD4":
                case "DD6":
                case "DD10":
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 0] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 1] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[0, 2] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 0] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 1] = 1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[1, 2] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 0] = -1;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 1] = 0;
                    MatrixTTR_AnalogOutput_W1_SinglePhase[2, 2] = 1;

                    break;
            }

            return MatrixTTR_AnalogOutput_W1_SinglePhase;
        }

        #region Lissajous
        public void CTTestUpdateTimeInValueAssessment()
        {

        }
        /// <summary>
        /// Rebuilds both curve objects from scratch each time it is called, replacing whatever the
        /// two fields held before. Neither curve is added to a graph pane here.
        /// </summary>
        public void InitialLissajousLineItem()
        {
            Lissajous_lineItem = new LineItem("Lissajous");
            Lissajous_lineItem.Tag = "Lissajous";
            Lissajous_lineItem.Line.Color = System.Drawing.Color.Red;
            Lissajous_lineItem.Symbol.Type = SymbolType.XCross;
            // The list is emptied before the fill, so the curve ends with exactly
            // NumberOfPointInGraph points, all at (0,0), however it was constructed. If
            // NumberOfPointInGraph is zero or negative, the loop adds nothing and the curve stays
            // empty.
            Lissajous_lineItem.Clear();
            for (int i = 0; i < NumberOfPointInGraph; i++)
            {
                Lissajous_lineItem.AddPoint(0, 0);
            }



            // The second curve is created empty, with no placeholder points, unlike the Lissajous
            // curve above it.
            SaturationCurve = new LineItem("SaturationCurve");
            SaturationCurve.Tag = "SaturationCurve";
            SaturationCurve.Line.Color = System.Drawing.Color.Blue;
            SaturationCurve.Symbol.Type = SymbolType.XCross;
            SaturationCurve.Clear();
            // It starts hidden, so it is not drawn until something sets IsVisible back to true.
            SaturationCurve.IsVisible = false;
        }

        /// <summary>
        /// Produces the two coordinates of one Lissajous point at time t: result1 from signal 0 and
        /// result2 from signal 1 of the first operation. OperationList must have an entry at index
        /// 0 holding at least two Signals, or the indexing throws before any output is assigned.
        /// Both out values are always assigned when the method returns normally.
        /// </summary>
        public void CalculateLissajousValuesByTime(out SignalResult result1, out SignalResult result2, double t, double tafazolForSignalView)
        {

            // The fixed arguments (BothRMSINS.INS, false, 0 and the trailing falses) are the same
            // for both signals. Only the calc type, the analog and digital signal sources, t and
            // tafazolForSignalView vary the result.
            result1 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[0].Operation_CalcType,
               SignalViewData.OperationList[0].Signals[0].Operation_Signal_Analog,
               SignalViewData.OperationList[0].Signals[0].Operation_Signal_Digital,
               BothRMSINS.INS, false, t, tafazolForSignalView, 0, false, false, false, false);

            // Scaling happens after the calculation, so a Coef of 2 turns a returned Value of 0.5
            // into 1.0 and doubles RMS in the same way. FormatType is not affected by Coef.
            result1.RMS *= SignalViewData.OperationList[0].Signals[0].Coef;
            result1.Value *= SignalViewData.OperationList[0].Signals[0].Coef;
            // The format is chosen by exact, case-sensitive match on UnitCoef: "V" gives
            // DigitWithUnitMilli, "wb" gives DigitWithUnitNano, and any other non-empty text such
            // as "v" or "A" gives DigitWithUnitCompelete. A null or empty UnitCoef keeps the
            // FormatType that CalculatePointByTimeAnySignal returned.
            result1.FormatType = !string.IsNullOrEmpty(SignalViewData.OperationList[0].Signals[0].UnitCoef) ? SignalViewData.OperationList[0].Signals[0].UnitCoef == "V" ? FormatTypes.DigitWithUnitMilli : SignalViewData.OperationList[0].Signals[0].UnitCoef == "wb" ? FormatTypes.DigitWithUnitNano : FormatTypes.DigitWithUnitCompelete : result1.FormatType;


            // Same steps as result1, but for the signal at index 1, which serves as the second
            // axis of the plot.
            result2 = CalculatePointByTimeAnySignal(SignalViewData.OperationList[0].Signals[1].Operation_CalcType,
                          SignalViewData.OperationList[0].Signals[1].Operation_Signal_Analog,
                          SignalViewData.OperationList[0].Signals[1].Operation_Signal_Digital,
                          BothRMSINS.INS, false, t, tafazolForSignalView, 0, false, false, false, false);

            result2.RMS *= SignalViewData.OperationList[0].Signals[1].Coef;
            result2.Value *= SignalViewData.OperationList[0].Signals[1].Coef;

            // The same three-way unit check as for result1, applied to signal 1's own UnitCoef, so
            // the two axes can end up with different formats.
            result2.FormatType = !string.IsNullOrEmpty(SignalViewData.OperationList[0].Signals[1].UnitCoef) ? SignalViewData.OperationList[0].Signals[1].UnitCoef == "V" ? FormatTypes.DigitWithUnitMilli : SignalViewData.OperationList[0].Signals[1].UnitCoef == "wb" ? FormatTypes.DigitWithUnitNano : FormatTypes.DigitWithUnitCompelete : result2.FormatType;

        }

        #endregion

        #region OroanADuration
        /// <summary>
        /// Creates six single-point marker curves and assigns them to fields, replacing any earlier
        /// instances. None of them is added to a pane here. Each new double[1] array starts with
        /// the value 0, so every marker begins at (0,0) until its point is changed.
        /// </summary>
        private void InitialLineItemOrangeAndBlueAndKnee()
        {
            // The label text is what the curve shows in a legend. The orange color passed here
            // sets its base color.
            CircleItemOrange = new LineItem("Start Time",
                                             new double[1],
                                             new double[1],
                                             Constants.OrangeColor, SymbolType.Circle);

            // A 7-wide border makes the start circle stand out from the plotted data.
            CircleItemOrange.Symbol.Border.Width = 7;

            CircleItemOrange.Symbol.DoChangeSizeScale = false;
            CircleItemOrange.IsVisible = true;

            // The end-time marker mirrors the start marker apart from its label and color.
            CircleItemBlue = new LineItem("End Time",
                                           new double[1],
                                           new double[1],
                                           Constants.BlueColor, SymbolType.Circle);

            CircleItemBlue.Symbol.Border.Width = 7;

            CircleItemBlue.Symbol.DoChangeSizeScale = false;
            CircleItemBlue.IsVisible = true

                ;
            // The knee marker uses a large star (size 50). Its outline color is then set
            // separately to green, apart from the blue passed to the constructor.
            Knee = new LineItem("Knee",
                                                     new double[1],
                                                     new double[1],
                                                     Constants.BlueColor, SymbolType.Star);

            Knee.Symbol.Size = 50;
            Knee.Symbol.Border.Width = 3;

            Knee.Symbol.DoChangeSizeScale = false;
            Knee.Symbol.Border.Color = Color.Green;
            Knee.Symbol.Type = SymbolType.Star;


            // A smaller star (size 20) with a blue outline, set up the same way as Knee. IsVisible
            // is left unset for this marker and the other knee markers.
            Knee50Percent = new LineItem("knee50Percent",
                                                     new double[1],
                                                     new double[1],
                                                     Constants.BlueColor, SymbolType.Star);
            Knee50Percent.Symbol.Size = 20;
            Knee50Percent.Symbol.Border.Width = 3;

            Knee50Percent.Symbol.DoChangeSizeScale = false;
            Knee50Percent.Symbol.Border.Color = Color.Blue;
            Knee50Percent.Symbol.Type = SymbolType.Star; 

            // Although a circle is passed to the constructor, the Symbol.Type set at the end of
            // this block replaces it, so this marker is drawn as a magenta-outlined star.
            KneeCurrentCorrectionStart = new LineItem("KneeCurrentCorrectionStart",
                                        new double[1],
                                        new double[1],
                                        Constants.ErrorColor, SymbolType.Circle);
            KneeCurrentCorrectionStart.Symbol.Size = 20;
            KneeCurrentCorrectionStart.Symbol.Border.Width = 3;

            KneeCurrentCorrectionStart.Symbol.DoChangeSizeScale = false;
            KneeCurrentCorrectionStart.Symbol.Border.Color = Color.Magenta;
            KneeCurrentCorrectionStart.Symbol.Type = SymbolType.Star;

            // The end marker matches the start marker in every setting. Here too the final
            // Symbol.Type of Star overrides the circle passed in.
            KneeCurrentCorrectionEnd = new LineItem("KneeCurrentCorrectionEnd",
                                       new double[1],
                                       new double[1],
                                       Constants.ErrorColor, SymbolType.Circle);
            KneeCurrentCorrectionEnd.Symbol.Size = 20;
            KneeCurrentCorrectionEnd.Symbol.Border.Width = 3;

            KneeCurrentCorrectionEnd.Symbol.DoChangeSizeScale = false;
            KneeCurrentCorrectionEnd.Symbol.Border.Color = Color.Magenta;
            KneeCurrentCorrectionEnd.Symbol.Type = SymbolType.Star;
        }

        #endregion
    }
}
