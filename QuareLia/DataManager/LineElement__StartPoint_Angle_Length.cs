/*
 * Keeps a line as a start point plus an angle and a length. EndPoint is computed from them on each
 * read, and an assignment to EndPoint is converted back into a length and an angle. Each setter
 * mirrors the affected points into the two-point LineItem and raises PropertyChanged with the
 * property's name.
 */
using System;
using QuareLia.Rio;
using System.ComponentModel;
using ZedGraph;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class LineElement__StartPoint_Angle_Length : LineElement, IDisposable
    {
        public LineElement__StartPoint_Angle_Length(PointPair startPoint, double angle, double length) : base()
        {
            this.StartPoint = startPoint;
            //Set EndPoint with this 2 property
            this.Angle = angle;
            this.Length = length;
            // Whatever LineItem holds after the base constructor is replaced by the final
            // StartPoint and the computed EndPoint, so the later setters find exactly two points
            // to update.
            this.LineItem.Clear();
            this.LineItem.AddPoint(StartPoint);
            this.LineItem.AddPoint(EndPoint);
        }

        public LineElement__StartPoint_Angle_Length(LineElement__StartPoint_Angle_Length other) : base(other)
        {
        }

        ~LineElement__StartPoint_Angle_Length()
        {
        }

        public override PointPair RefPoint
        {
            get => base.StartPoint;
            set
            {
                this.StartPoint = value;
                OnPropertyChanged(new PropertyChangedEventArgs("StartPoint"));
            }
        }

        public override PointPair EndPoint
        {
            get => (Complex)StartPoint + new Complex(Length, Angle, 0);
            set
            {
                // Length is set first and Angle second, and each setter refreshes point 1 of
                // LineItem, so after both it matches the requested end; for example, start (0,0)
                // and end (3,4) store Length 5.
                Complex P = value - (Complex)StartPoint;
                Length = P.Magnitude;
                Angle = P.Angle;

                OnPropertyChanged(new PropertyChangedEventArgs("EndPoint"));
            }
        }

        public override PointPair StartPoint
        {
            get => base.StartPoint;
            set
            {
                base.StartPoint = value;
                // The NPts check keeps the index writes in range, and with any other point count
                // only the stored value changes. Point 1 is refreshed too, because EndPoint moves
                // with the start.
                if (base.LineItem.NPts == 2)
                {
                    base.LineItem.Points[0].X = value.X;
                    base.LineItem.Points[0].Y = value.Y;

                    base.LineItem.Points[1].X = this.EndPoint.X;
                    base.LineItem.Points[1].Y = this.EndPoint.Y;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("StartPoint"));
            }
        }

        public override double Angle
        {
            get => base.Angle;
            set
            {
                base.Angle = value;
                if (base.LineItem.NPts == 2)
                {
                    base.LineItem.Points[1].X = this.EndPoint.X;
                    base.LineItem.Points[1].Y = this.EndPoint.Y;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("Angle"));
            }
        }

        public override double Length
        {
            get => base.Length;
            set
            {
                base.Length = value;
                if (base.LineItem.NPts == 2)
                {
                    base.LineItem.Points[1].X = this.EndPoint.X;
                    base.LineItem.Points[1].Y = this.EndPoint.Y;
                }

                OnPropertyChanged(new PropertyChangedEventArgs("Length"));
            }
        }

        public override object Clone()
        {
            return new LineElement__StartPoint_Angle_Length(this);
        }
    }
}
