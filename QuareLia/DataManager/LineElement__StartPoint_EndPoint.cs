/*
 * Keeps a line as two stored endpoints, with Angle and Length read from the vector between them.
 * Assigning either one rebuilds EndPoint from StartPoint while keeping the other quantity. The
 * endpoint setters mirror into the two-point LineItem and raise PropertyChanged.
 */
using System;
using QuareLia.Rio;
using ZedGraph;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class LineElement__StartPoint_EndPoint : LineElement, IDisposable
    {
        public LineElement__StartPoint_EndPoint(PointPair start, PointPair end) : base()
        {
            // LineItem is filled before the endpoint setters run, so their NPts == 2 check passes
            // and the point writes land on these two entries.
            this.LineItem.Clear();
            this.LineItem.AddPoint(start);
            this.LineItem.AddPoint(end);
            this.StartPoint = start;
            this.EndPoint = end;
        }

        public LineElement__StartPoint_EndPoint(LineElement__StartPoint_EndPoint other) : base(other)
        {
        }

        ~LineElement__StartPoint_EndPoint()
        {
        }

        public override double Angle
        {
            get => ((Complex)EndPoint - (Complex)StartPoint).Angle;
            set
            {
                EndPoint = (Complex)StartPoint + new Complex(Length, value, 0);
            }
        }

        public override double Length
        {
            get => Complex.Abs((Complex)EndPoint - (Complex)StartPoint);
            set
            {
                // Takes the current Angle from the existing endpoints, so changing Length keeps
                // StartPoint and the direction fixed.
                EndPoint = (Complex)StartPoint + new Complex(value, Angle, 0);
            }
        }

        /// <summary>
        /// Reads come from CenterPoint, and the empty setter means assigning RefPoint never moves
        /// this line.
        /// </summary>
        public override PointPair RefPoint { get => CenterPoint; set { } }

        public override PointPair StartPoint
        {
            get => base.StartPoint;
            set
            {
                if (base.LineItem.NPts == 2)
                {
                    base.LineItem.Points[0].X = value.X;
                    base.LineItem.Points[0].Y = value.Y;
                }
                base.StartPoint = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("StartPoint"));
            }
        }

        public override PointPair EndPoint
        {
            get => base.EndPoint;
            set
            {
                if (base.LineItem.NPts == 2)
                {
                    base.LineItem.Points[1].X = value.X;
                    base.LineItem.Points[1].Y = value.Y;
                }
                base.EndPoint = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("EndPoint"));
            }
        }

        public override object Clone()
        {
            return new LineElement__StartPoint_EndPoint(this);
        }
    }
}
