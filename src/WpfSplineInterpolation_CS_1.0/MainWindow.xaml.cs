/*
 * Code-behind for a WPF window that turns points clicked on a canvas into drawn curves: Bezier and
 * rational Bezier curves with their tangents, Catmull-Rom and Bessel-Overhauser splines, Lagrange
 * interpolation, B-splines and a convex hull. Each mouse click appends a point to
 * MouseDownPointCollection and a matching weight record to ListOfBezierWeights, so index i in one
 * always belongs with index i in the other. Each draw button first removes the old lines, then
 * asks one curve function for a sampled PointCollection and hands it to PlotPoints, which joins
 * the samples with straight segments. Catmull-Rom and Bessel-Overhauser segments are turned into
 * four cubic Bezier control points and evaluated through PointBezierFunction and AllBernstein, so
 * every Bezier-based curve shares that basis code.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace WpfSplineInterpolationCS
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Clicked canvas positions in click order; every curve function uses them as control or
        /// interpolation points.
        /// </summary>
        PointCollection MouseDownPointCollection = new PointCollection();
        /// <summary>
        /// One record per clicked point, appended together with MouseDownPointCollection so the
        /// indexes match; Weight feeds the rational Bezier and OverhauserWeight feeds the
        /// Bessel-Overhauser parameter values.
        /// </summary>
        ObservableCollection<RationalBezierPoint> ListOfBezierWeights = new ObservableCollection<RationalBezierPoint>();


        public MainWindow()
        {
            InitializeComponent();
            // Evaluates the degree-4 basis function with index 2 at t = 2.5 on an 11-knot vector;
            // the recursion reads up to u[i+k+1] = u[7], which is within bounds.
            double[] KnotenVektor = new double[] { 0, 0, 0, 1, 2, 3, 4, 4, 5, 5, 5 };
            double myT = 2.5;
            double d1 = BasisFunction(4, 2, KnotenVektor, myT);

            // Both lists show the same collection, so editing a record in either list changes the
            // same RationalBezierPoint object.
            lstRationalBezierSegment.ItemsSource = ListOfBezierWeights;
            lstBesselOverhauserPoints.ItemsSource = ListOfBezierWeights;
        }

        
        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            // Clearing every canvas child removes the red dots as well as the drawn curve lines.
            cnvMain.Children.Clear();
            MouseDownPointCollection.Clear();
            // Checks the count first because reading [0] on an empty collection would throw.
            if (ListOfBezierWeights.Count != 0)
            {
                ListOfBezierWeights[0].reset();
            }
            ListOfBezierWeights.Clear();
        }

        private void cnvMain_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Reads the position relative to cnvMain, so stored coordinates match the canvas that
            // the lines are drawn on.
            Point Point1 = e.MouseDevice.GetPosition(cnvMain);
            RationalBezierPoint SelectionPoint = new RationalBezierPoint();
            RationalBezierPoint SelectionPoint2 = new RationalBezierPoint();

            // A weight of 1.0 on every point makes the rational Bezier identical to the plain
            // Bezier until the user edits a weight.
            SelectionPoint.Weight = 1.0;
            // The default parameter is the 1-based click index (1, 2, 3, ...), which gives the
            // Bessel-Overhauser spline uniform spacing.
            SelectionPoint.OverhauserWeight = ListOfBezierWeights.Count + 1;
            ListOfBezierWeights.Add(SelectionPoint);
            MouseDownPointCollection.Add(Point1);
            double RadiusOfPoint = 2.5;
            Ellipse Kreis = new Ellipse();
            Kreis.Fill = Brushes.Red;
            Kreis.Width = RadiusOfPoint * 2;
            Kreis.Height = RadiusOfPoint * 2;
            // Canvas positions set the top-left corner, so half the 5-pixel size is subtracted to
            // center the dot on the click.
            Canvas.SetLeft(Kreis, Point1.X - Kreis.Height / 2);
            Canvas.SetTop(Kreis, Point1.Y - Kreis.Width / 2);
            cnvMain.Children.Add(Kreis);
        }

        private void btnDrawBezierSegment_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            // A step of 0.01 gives about 101 samples on t in [0, 1], plus the end point if it is
            // missing.
            PlotPoints(BezierFunction(MouseDownPointCollection, 0.01));
        }

        private void tbnDrawDerivateOfBezierSegment_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            // At least two points are needed, because AllDerivateBernstein(n) calls AllBernstein(n
            // - 1), and AllBernstein(0) writes index 0 of an empty array.
            if (MouseDownPointCollection.Count < 2) return;
            PointCollection BezierPoints = BezierFunction(MouseDownPointCollection, 0.05);
            PlotPoints(BezierPoints);
            // Both lists use the same step of 0.05, so sample i of the curve is paired with
            // derivative sample i.
            GenerateSlopes(BezierPoints, DerivateBezierFunction(MouseDownPointCollection, 0.05));
        }

        private void btnDrawDerivativeOfBezierCurveAtPointT_Click(object sender, RoutedEventArgs e)
        {
            double t;
            // Text that fails to parse draws nothing, and the same two-point minimum applies as
            // for the derivative plot.
            if (double.TryParse(txtBezierDerivativeAtPointT.Text, out t) && MouseDownPointCollection.Count > 1)
            {
                cnvMain.Children.Add(GetDerivativeAtPoint(t, MouseDownPointCollection));
                txtDerivativeAngle.Text = "Angle: " + GetDerivativeAngleAtPoint(t, MouseDownPointCollection);
            }
        }

        private void btnDrawRationalBezierSegment_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            // Weights are copied in click order, so their count equals the point count and
            // RationalBasisFunction's length check passes.
            double[] weights = new double[ListOfBezierWeights.Count];
            for (int i = 0; i <= ListOfBezierWeights.Count - 1; i++)
            {
                weights[i] = ListOfBezierWeights[i].Weight;
            }
            PlotPoints(RationalBezierFunction(MouseDownPointCollection, weights, 0.01));
        }

        private void btnDrawCatmullRomSegement_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            // IsPolygon is false, so the curve is open and runs from the first clicked point to
            // the last.
            PlotPoints(CatmullRomSpline(MouseDownPointCollection, 0.01, false));
        }
        
        private void btnDrawBesselOverhauserSpline_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            double[] weights = new double[ListOfBezierWeights.Count];
            for (int i = 0; i <= ListOfBezierWeights.Count - 1; i++)
            {
                // The OverhauserWeight values act as the parameter values t_k assigned to each
                // point.
                weights[i] = ListOfBezierWeights[i].OverhauserWeight;
            }
            PlotPoints(BesselOverhauserSpline(MouseDownPointCollection, weights, 0.01, false));
        }

        private void btnDrawLagrangeInterpolation_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            PlotPoints(LagrangianInterpolation(MouseDownPointCollection, 0.01));
        }

        private void btnCalculateConvexHull_Click(object sender, RoutedEventArgs e)
        {
            ClearAllLines();
            PlotPoints(ConvexHull2D(MouseDownPointCollection));
        }

        private void btnDrawBSplineCurve_Click(object sender, RoutedEventArgs e)
        {
            string values = txtKnotVector.Text;
            // Entries that fail to parse are skipped without notice, so "0,,1" becomes two knots.
            string[] words = values.Split(',');
            List<double> d = new List<double>();
            foreach (string s1 in words)
            {
                double i;
                if (double.TryParse(s1, out i))
                {
                    d.Add(i);
                }
            }
            double[] knotvector = d.ToArray();
            // Knot count = control points + degree + 1, rearranged for the degree; for example 3
            // points with knots 0,0,0,1,1,1 give 6 - 1 - 3 = 2.
            int Degree = (knotvector.Length - 1) - MouseDownPointCollection.Count;
            if (Degree < 0)
            {
                MessageBox.Show("Dont compute. The number of knots must be at least the number of control points + 1");
                return;
            }
            PlotPoints(BSplineFunction(MouseDownPointCollection, 0.05, knotvector, Degree));
        }

        /// <summary>
        /// Joins consecutive samples with 2-pixel black segments; fewer than two samples draw
        /// nothing.
        /// </summary>
        private void PlotPoints(PointCollection p)
        {
            for (int i = 0; i <= p.Count - 2; i++)
            {
                Line Connector = new Line();
                Connector.Stroke = Brushes.Black;
                Connector.StrokeThickness = 2;
                Connector.X1 = p[i].X;
                Connector.Y1 = p[i].Y;
                Connector.X2 = p[i + 1].X;
                Connector.Y2 = p[i + 1].Y;
                cnvMain.Children.Add(Connector);
            }
        }

        private void ClearAllLines()
        {
            // Walks backwards so RemoveAt does not shift children that have not been checked yet;
            // only Line elements go, so the clicked dots stay.
            for (int i = cnvMain.Children.Count - 1; i >= 0; i--)
            {
                if (cnvMain.Children[i] is Line)
                {
                    cnvMain.Children.RemoveAt(i);
                }
            }
        }

        private void RemoveImage()
        {
            // Same backwards walk as ClearAllLines, removing only Image children.
            for (int i = cnvMain.Children.Count - 1; i >= 0; i--)
            {
                if (cnvMain.Children[i] is Image)
                {
                    cnvMain.Children.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// p holds curve samples and pp holds derivative vectors at the same parameter values; each
        /// derivative becomes a short yellow tangent segment drawn from its curve sample.
        /// </summary>
        private void GenerateSlopes(PointCollection p, PointCollection pp)
        {
            for (int i = 0; i <= pp.Count - 1; i++)
            {
                // dy/dx of the derivative vector; in double arithmetic a zero x component gives an
                // infinite or NaN slope rather than an exception.
                double slope = pp[i].Y / pp[i].X;

                Line Connector = new Line();
                Connector.Stroke = Brushes.Yellow;
                Connector.StrokeThickness = 2;
                Connector.X1 = p[i].X;
                Connector.Y1 = p[i].Y;
                // The segment always runs 10 pixels toward +x, so it shows the tangent line but
                // not the direction of travel along the curve.
                Connector.X2 = p[i].X + 10;
                Connector.Y2 = p[i].Y + 10 * slope;
                cnvMain.Children.Add(Connector);
            }
        }

        private double AngleInDegree(Point start, Point end)
        {
            // The y difference is flipped (start.Y - end.Y) because screen y grows downward; for
            // example start (0,0) to end (10,-10) gives Atan2(10, 10) = 45, on the range -180 to
            // 180.
            double angle = (Math.Atan2(start.Y - end.Y, end.X - start.X)) * 180 / Math.PI;
            return angle;

        }

        private double AngleInRadianer(Point start, Point end)
        {
            // Computes the same value as AngleInDegree.
            double angle = (Math.Atan2(start.Y - end.Y, end.X - start.X)) * 180 / Math.PI;
            return angle;

        }

        private Point MovePoint(Point StartPoint, double Length, double theta = 90)
        {
            Point Point1 = new Point();
            theta *= 0.017453292519943295;
            // Rotates the offset vector (Length, Length) by theta and adds it to StartPoint.
            Point1.X = (Math.Cos(theta) * Length - Math.Sin(theta) * Length) + StartPoint.X;
            Point1.Y = (Math.Sin(theta) * Length + Math.Cos(theta) * Length) + StartPoint.Y;
            return Point1;
        }

        private double GetEuclideanDistance(Point p1, Point p2)
        {
            // For example, (0,0) and (3,4) give Sqrt(9 + 16) = 5.
            return Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
        }

        private PointCollection BezierFunction(PointCollection p, double StepSize)
        {
            // Dimension is dependent from pointcollection
            PointCollection BezierPoints = new PointCollection();
            double[] BernNumbers = null;
            // Returns early so the last-point lookup below never indexes an empty collection.
            if (p.Count == 0) return BezierPoints;

            // Adding StepSize repeatedly builds up floating-point error, so the final sample can
            // land just below 1 and miss the exact end point.
            for (double t = 0; t <= 1; t += StepSize)
            {
                // The Bernstein values sum to 1, so each sample is a weighted average of the
                // control points and stays inside their convex hull.
                BernNumbers = AllBernstein(p.Count, t);
                double x = 0;
                double y = 0;

                for (int i = 0; i <= p.Count - 1; i++)
                {
                    x += BernNumbers[i] * p[i].X;
                    y += BernNumbers[i] * p[i].Y;
                }
                BezierPoints.Add(new Point(x, y));

            }
            // Contains uses exact Point equality; if the last sample is not exactly the end
            // control point, that point is appended so the drawn curve reaches it.
            if (!BezierPoints.Contains(p[p.Count - 1]))
            {
                BezierPoints.Add(p[p.Count - 1]);
            }

            return BezierPoints;
        }

        /// <summary>
        /// Returns the n Bernstein polynomials of degree n - 1 at u, built row by row like Pascal's
        /// triangle: each row splits every value into a (1 - u) part that stays and a u part passed
        /// to the next index. Example n = 3, u = 0.5: [1,0,0], then [0.5,0.5,0], then
        /// [0.25,0.5,0.25].
        /// </summary>
        private double[] AllBernstein(int n, double u)
        {
            // Pascalsche Dreieck
            // N+1 Berstein Polynome werden berechnet u liegt zwischen 0 - 1.  
            double[] Bernstein = new double[n];
            // Seeds the degree-0 row; n must be at least 1, or this write goes past the end of an
            // empty array.
            Bernstein[0] = 1;

            double nenner = 1 - u;

            double left = 0;
            double ff = 0;

            for (int k = 1; k <= n - 1; k++)
            {
                left = 0;
                for (int j = 0; j <= k - 1; j++)
                {
                    ff = Bernstein[j];
                    // The old value must be saved in ff before it is overwritten, because its
                    // u-share (left) is added to the next index.
                    Bernstein[j] = left + nenner * ff;
                    left = u * ff;
                }
                // The last index of the new row takes only the u-share carried from its left
                // neighbour.
                Bernstein[k] = left;
            }

            return Bernstein;
        }

        /// <summary>
        /// Samples the derivative vector of the Bezier curve at the same steps as BezierFunction,
        /// then appends an exact t = 1 sample, so the end tangent is present even when the stepping
        /// falls short of 1.
        /// </summary>
        private PointCollection DerivateBezierFunction(PointCollection p, double StepSize)
        {
            // Dimension is dependent from pointcollection
            PointCollection BezierPoints = new PointCollection();
            double[] BernNumbers = null;
            double x = 0;
            double y = 0;

            for (double t = 0; t <= 1; t += StepSize)
            {
                // Needs at least two points; the caller checks this.
                BernNumbers = AllDerivateBernstein(p.Count, t);
                x = 0;
                y = 0;

                for (int i = 0; i <= p.Count - 1; i++)
                {
                    x += BernNumbers[i] * p[i].X;
                    y += BernNumbers[i] * p[i].Y;
                }
                BezierPoints.Add(new Point(x, y));

            }
            BernNumbers = AllDerivateBernstein(p.Count, 1);
            x = 0;
            y = 0;

            for (int i = 0; i <= p.Count - 1; i++)
            {
                x += BernNumbers[i] * p[i].X;
                y += BernNumbers[i] * p[i].Y;
            }

            BezierPoints.Add(new Point(x, y));
            return BezierPoints;
        }

        /// <summary>
        /// Evaluates the Bezier curve once; despite its name, StepSize is the curve parameter
        /// itself.
        /// </summary>
        private Point PointBezierFunction(PointCollection p, double StepSize)
        {
            // Dimension is dependent from pointcollection
            double[] BernNumbers = null;
            double x = 0;
            double y = 0;
            double t = StepSize;

            BernNumbers = AllBernstein(p.Count, t);

            for (int i = 0; i <= p.Count - 1; i++)
            {
                x += BernNumbers[i] * p[i].X;
                y += BernNumbers[i] * p[i].Y;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Finds the curve point at parameter k, then the derivative vector there, and builds a
        /// dark green segment through that point with slope dy/dx, always 10 pixels long along x.
        /// </summary>
        private Line GetDerivativeAtPoint(double k, PointCollection p)
        {
            // Dimension is dependent from pointcollection
            PointCollection BezierPoints = new PointCollection();
            double[] BernNumbers = null;
            double x = 0;
            double y = 0;

            // The point on the curve at k is where the tangent segment starts.
            BernNumbers = AllBernstein(p.Count, k);

            for (int i = 0; i <= p.Count - 1; i++)
            {
                x += BernNumbers[i] * p[i].X;
                y += BernNumbers[i] * p[i].Y;
            }

            BezierPoints.Add(new Point(x, y));
            // 1. Ableitung           

            BernNumbers = AllDerivateBernstein(p.Count, k);
            x = 0;
            y = 0;

            for (int i = 0; i <= p.Count - 1; i++)
            {
                x += BernNumbers[i] * p[i].X;
                y += BernNumbers[i] * p[i].Y;
            }

            double slope = y / x;

            Line Connector = new Line();
            Connector.Stroke = Brushes.DarkGreen;
            Connector.StrokeThickness = 2;
            Connector.X1 = BezierPoints[0].X;
            Connector.Y1 = BezierPoints[0].Y;
            Connector.X2 = BezierPoints[0].X + 10;
            Connector.Y2 = BezierPoints[0].Y + 10 * slope;


            return Connector;
        }

        /// <summary>
        /// Repeats GetDerivativeAtPoint's construction and returns the on-screen angle of that
        /// tangent segment. Example: a derivative with dx = dy gives slope 1 and end point (x+10,
        /// y+10), so AngleInDegree returns Atan2(-10, 10) = -45.
        /// </summary>
        private double GetDerivativeAngleAtPoint(double k, PointCollection p)
        {
            // Dimension is dependent from pointcollection
            PointCollection BezierPoints = new PointCollection();
            double[] BernNumbers = null;
            double x = 0;
            double y = 0;

            BernNumbers = AllBernstein(p.Count, k);

            for (int i = 0; i <= p.Count - 1; i++)
            {
                x += BernNumbers[i] * p[i].X;
                y += BernNumbers[i] * p[i].Y;
            }

            BezierPoints.Add(new Point(x, y));
            // 1. Ableitung           

            BernNumbers = AllDerivateBernstein(p.Count, k);
            x = 0;
            y = 0;

            for (int i = 0; i <= p.Count - 1; i++)
            {
                x += BernNumbers[i] * p[i].X;
                y += BernNumbers[i] * p[i].Y;
            }

            double slope = y / x;

            double X1 = BezierPoints[0].X;
            double Y1 = BezierPoints[0].Y;
            double X2 = BezierPoints[0].X + 10;
            double Y2 = BezierPoints[0].Y + 10 * slope;
            return AngleInDegree(new Point(X1, Y1), new Point(X2, Y2));

        }

        /// <summary>
        /// Same sampling as BezierFunction, but with weighted, renormalized basis values; Weight
        /// must have one entry per point.
        /// </summary>
        private PointCollection RationalBezierFunction(PointCollection p, double[] Weight, double StepSize)
        {
            PointCollection BezierPoints = new PointCollection();
            double[] BernNumbers = null;
            if (p.Count == 0) return BezierPoints;

            for (double t = 0; t <= 1; t += StepSize)
            {
                BernNumbers = RationalBasisFunction(p.Count, t, Weight);
                double x = 0;
                double y = 0;

                for (int i = 0; i <= p.Count - 1; i++)
                {
                    x += BernNumbers[i] * p[i].X;
                    y += BernNumbers[i] * p[i].Y;
                }
                BezierPoints.Add(new Point(x, y));

            }

            // The end control point is appended when the stepping misses it; at t = 1 only the
            // last basis value is nonzero, so the curve ends there for any positive weight.
            if (!BezierPoints.Contains(p[p.Count - 1]))
            {
                BezierPoints.Add(p[p.Count - 1]);
            }

            return BezierPoints;
        }

        /// <summary>
        /// Derivative coefficients of the n Bernstein polynomials of degree n - 1, built from the
        /// degree n - 2 values: coefficient i is n * (Bern[i-1] - Bern[i]), and a missing neighbour
        /// at either end counts as zero. Example n = 3, u = 0.5: Bern = [0.5, 0.5], giving [-1.5,
        /// 0, 1.5].
        /// </summary>
        private double[] AllDerivateBernstein(int n, double u)
        {
            double[] Bern = AllBernstein(n - 1, u);
            double[] Bernstein = new double[n];

            for (int i = 0; i <= n - 1; i++)
            {
                if (i == 0)
                {
                    Bernstein[i] = n * -Bern[i];
                }
                else if (i == n - 1)
                {
                    Bernstein[i] = n * Bern[i - 1];
                }
                else
                {
                    Bernstein[i] = n * (Bern[i - 1] - Bern[i]);
                }
            }
            return Bernstein;
        }

        /// <summary>
        /// Returns null when the weight count does not match n; otherwise each Bernstein value
        /// times its weight, divided by the sum of those products, so the results add up to 1.
        /// Example n = 3, u = 0.5, weights [1,2,1]: products 0.25, 1, 0.25, sum 1.5, result [1/6,
        /// 2/3, 1/6].
        /// </summary>
        private double[] RationalBasisFunction(int n, double u, double[] weight)
        {
            if ((weight.Length != n))
            {
                return null;
            }

            double[] Basis = AllBernstein(n, u);
            double[] Rational = new double[n];
            double NennerSumme = 0;

            for (int k = 0; k <= n - 1; k++)
            {
                NennerSumme += Basis[k] * weight[k];
            }

            for (int i = 0; i <= n - 1; i++)
            {
                Rational[i] = Basis[i] * weight[i] / NennerSumme;
            }
            return Rational;
        }

        /// <summary>
        /// Builds the cubic segment from p1 to p2 with tangents (p2 - p0)/2 at p1 and (p3 - p1)/2
        /// at p2, converts it to Bezier control points p1 + m1/3 and p2 - m2/3, and evaluates it at
        /// t. Example: (0,0),(10,0),(20,0),(30,0) give controls at x = 10, 13.33, 16.67, 20, and t
        /// = 0.5 lands at x = 15.
        /// </summary>
        public Point PointOnCatmullRomCurve(Point p0, Point p1, Point p2, Point p3, double t)
        {
            double z_x3 = 0;
            double z_y3 = 0;
            double z_x2 = 0;
            double z_y2 = 0;

            // Cubic h0n(0) = p1; h0n(1) = p2; 
            z_x3 = 0.5 * (p2.X - p0.X);
            // Despite the naming, z_x3/z_y3 hold the tangent at p1 and z_x2/z_y2 the tangent at
            // p2.
            z_x2 = 0.5 * (p3.X - p1.X);
            z_y3 = 0.5 * (p2.Y - p0.Y);
            z_y2 = 0.5 * (p3.Y - p1.Y);

            PointCollection BezPoints = new PointCollection();
            BezPoints.Add(p1);

            BezPoints.Add(new Point(p1.X + (1.0 / 3) * z_x3, p1.Y + (1.0 / 3) * z_y3));
            BezPoints.Add(new Point(p2.X - (1.0 / 3) * z_x2, p2.Y - (1.0 / 3) * z_y2));

            BezPoints.Add(p2);

            return PointBezierFunction(BezPoints, t);

        }

        /// <summary>
        /// Two or fewer points are returned unchanged, so the plot is a single straight segment or
        /// nothing at all.
        /// </summary>
        public PointCollection CatmullRomSpline(PointCollection Points, double InterpolationStep = 0.1, bool IsPolygon = false)
        {
            PointCollection PointsOfArc = new PointCollection();
            double t;

            if (Points.Count <= 2)
            {
                return Points;
            }

            if (IsPolygon)
            {
                // Closed mode wraps indexes around the ends so every point, including the last,
                // starts a segment that reaches back to point 0.
                for (int i = 0; i <= Points.Count - 1; i++)
                {
                    // Catmullrom interpoliert p1, das heißt bei t = 0 liegt der Punkt p1 vor.
                    // Kubische Funktion die h0n(0) = p1 und h0n(1) = p0 berechnen soll
                    if (i == 0)
                    {
                        // Each segment stops one step short of t = 1 because its end point is the
                        // next segment's t = 0 sample.
                        for (t = 0; t <= 1 - InterpolationStep; t += InterpolationStep)
                        {
                            PointsOfArc.Add(PointOnCatmullRomCurve(Points[Points.Count - 1], Points[i], Points[i + 1], Points[i + 2], t));
                        }

                    }
                    else if (i == Points.Count - 1)
                    {
                        for (t = 0; t <= 1 - InterpolationStep; t += InterpolationStep)
                        {
                            // Hier für i = N gilt: P1 = P0, P2 = P1, P3 = P2
                            PointsOfArc.Add(PointOnCatmullRomCurve(Points[i - 1], Points[i], Points[0], Points[1], t));
                        }
                    }
                    else if (i == Points.Count - 2)
                    {
                        for (t = 0; t <= 1 - InterpolationStep; t += InterpolationStep)
                        {

                            PointsOfArc.Add(PointOnCatmullRomCurve(Points[i - 1], Points[i], Points[i + 1], Points[0], t));
                        }
                    }
                    else
                    {
                        for (t = 0; t <= 1 - InterpolationStep; t += InterpolationStep)
                        {
                            PointsOfArc.Add(PointOnCatmullRomCurve(Points[i - 1], Points[i], Points[i + 1], Points[i + 2], t));
                        }
                    }
                }
            }
            else
            {
                List<double> x_values = new List<double>();
                List<double> y_values = new List<double>();

                // Erstelle Zusätzliche Begrezungspunkte um die2 Anfangs und Endpunkt zu interpolieren.
                x_values.Add(Points[0].X - ((Points[1].X - Points[0].X) / 2));
                y_values.Add(Points[0].Y - ((Points[1].Y - Points[0].Y) / 2));

                foreach (Point p in Points)
                {
                    x_values.Add(p.X);
                    y_values.Add(p.Y);
                }
                // Mirrors the construction at the end: last point plus half the last chord.
                x_values.Add((Points[Points.Count - 1].X - Points[Points.Count - 2].X) / 2 + Points[Points.Count - 1].X);
                y_values.Add((Points[Points.Count - 1].Y - Points[Points.Count - 2].Y) / 2 + Points[Points.Count - 1].Y);

                // Erst nach der Erstellung der Zusatzpunkte werden die Punkte der Listen in den Pointcollection kopiert. Schaltet Length - 1 der Listen im Pointcollection ab.
                PointCollection Puntotemporal = new PointCollection();

                for (int i = 0; i <= y_values.Count - 1; i++)
                {
                    Puntotemporal.Add(new Point(x_values[i], y_values[i]));
                }

                // Ähnlich der Polygonberechnung wird hier vorgegangen. Die Anfangs und Endpunkte wurden im Punkt zuvor Hinzugefügt.
                for (int i = 3; i <= Puntotemporal.Count - 1; i++)
                {
                    for (double J = 0; J <= 1 - InterpolationStep; J += InterpolationStep)
                    {
                        PointsOfArc.Add(PointOnCatmullRomCurve(Puntotemporal[i - 3], Puntotemporal[i - 2], Puntotemporal[i - 1], Puntotemporal[i], J));
                    }
                }
                // Stelle sicher, dass die Endpunkte des Splines Identisch zu den ursprünglichen Punkten der Benutzeroberfläche sind.
                PointsOfArc.Add(Points[Points.Count - 1]);

            }
            return PointsOfArc;
        }

        /// <summary>
        /// Same layout as CatmullRomSpline, but the tangents come from the parameter values in t,
        /// which needs at least as many entries as there are points; closed mode ignores t and uses
        /// uniform defaults.
        /// </summary>
        public PointCollection BesselOverhauserSpline(PointCollection Points, double[] t, double InterpolationStep = 0.1, bool IsPolygon = false)
        {
            PointCollection PointsOfArc = new PointCollection();
            double u;

            if (Points.Count <= 2)
            {
                return Points;
            }

            if (IsPolygon)
            {
                for (int i = 0; i <= Points.Count - 1; i++)
                {
                    // Catmullrom interpoliert p1, das heißt bei u = 0 liegt der Punkt p1 vor.
                    // Kubische Funktion die h0n(0) = p1 und h0n(1) = p0 berechnen soll
                    if (i == 0)
                    {
                        for (u = 0; u <= 1 - InterpolationStep; u += InterpolationStep)
                        {
                            PointsOfArc.Add(PointOnBesselOverhauserCurve(Points[Points.Count - 1], Points[i], Points[i + 1], Points[i + 2], u));
                        }

                    }
                    else if (i == Points.Count - 1)
                    {
                        for (u = 0; u <= 1 - InterpolationStep; u += InterpolationStep)
                        {
                            // Hier für i = N gilt: P1 = P0, P2 = P1, P3 = P2
                            PointsOfArc.Add(PointOnBesselOverhauserCurve(Points[i - 1], Points[i], Points[0], Points[1], u));
                        }
                    }
                    else if (i == Points.Count - 2)
                    {
                        for (u = 0; u <= 1 - InterpolationStep; u += InterpolationStep)
                        {

                            PointsOfArc.Add(PointOnBesselOverhauserCurve(Points[i - 1], Points[i], Points[i + 1], Points[0], u));
                        }
                    }
                    else
                    {
                        for (u = 0; u <= 1 - InterpolationStep; u += InterpolationStep)
                        {
                            PointsOfArc.Add(PointOnBesselOverhauserCurve(Points[i - 1], Points[i], Points[i + 1], Points[i + 2], u));
                        }
                    }
                }
            }
            else
            {
                List<double> x_values = new List<double>();
                List<double> y_values = new List<double>();
                List<double> t_values = new List<double>();

                //Erstelle Zusätzliche Begrenzungspunkte und yusätzliche Gewichte um den Anfangs und Endpunkt zu interpolieren.
                x_values.Add(Points[0].X - ((Points[1].X - Points[0].X) / 2));
                y_values.Add(Points[0].Y - ((Points[1].Y - Points[0].Y) / 2));
                // Gives the phantom start point the parameter -(t1 - t0)/2; with the default
                // weights 1, 2, 3 this is -0.5.
                t_values.Add(-(t[1] - t[0]) / 2);
                int h = 0;

                foreach (Point p in Points)
                {
                    x_values.Add(p.X);
                    y_values.Add(p.Y);
                    // t is read in the same order as the points, so each point gets its own
                    // parameter value.
                    t_values.Add(t[h]);
                    h += 1;
                }

                x_values.Add((Points[Points.Count - 1].X - Points[Points.Count - 2].X) / 2 + Points[Points.Count - 1].X);
                y_values.Add((Points[Points.Count - 1].Y - Points[Points.Count - 2].Y) / 2 + Points[Points.Count - 1].Y);
                // Gives the phantom end point the last parameter plus half the last interval;
                // defaults 1, 2, 3 give 3.5.
                t_values.Add(t[Points.Count - 1] + (t[Points.Count - 1] - t[Points.Count - 2]) / 2);

                // Erst nach der Erstellung der Zusatzpunkte werden die Punkte der Listen in den Pointcollection kopiert. Schaltet das Length - 1 der Listen im Pointcollection ab.
                PointCollection Puntotemporal = new PointCollection();

                for (int i = 0; i <= y_values.Count - 1; i++)
                {
                    Puntotemporal.Add(new Point(x_values[i], y_values[i]));
                }

                // Ähnlich der Polygonberechnung wird hier vorgegangen. Die Anfangs und Endpunkte wurden im Punkt zuvor Hinzugefügt.
                for (int i = 3; i <= Puntotemporal.Count - 1; i++)
                {
                    for (double j = 0; j <= 1 - InterpolationStep; j += InterpolationStep)
                    {
                        // The four parameter values line up with the four points passed in the
                        // same call.
                        List<double> ttemporal = new List<double>();
                        ttemporal.Add(t_values[i - 3]);
                        ttemporal.Add(t_values[i - 2]);
                        ttemporal.Add(t_values[i - 1]);
                        ttemporal.Add(t_values[i]);
                        PointsOfArc.Add(PointOnBesselOverhauserCurve(Puntotemporal[i - 3], Puntotemporal[i - 2], Puntotemporal[i - 1], Puntotemporal[i], j, ttemporal.ToArray()));
                    }
                }

                // Stelle sicher, dass die Endpunkte des Splines Identisch zu den ursprünglichen Punkten der Benutzeroberfläche sind.
                PointsOfArc.Add(Points[Points.Count - 1]);

            }
            return PointsOfArc;
        }

        /// <summary>
        /// Bessel tangent at p1: the chord slopes on each side, each weighted by the length of the
        /// opposite interval and divided by the total span. The segment is then turned into Bezier
        /// controls p1 + (t2 - t1)/3 * d1 and p2 - (t3 - t2)/3 * d2. With uniform spacing d1 = (p2
        /// - p0)/2, the same as Catmull-Rom.
        /// </summary>
        public Point PointOnBesselOverhauserCurve(Point p0, Point p1, Point p2, Point p3, double u, double[] t = null)
        {
            if (t == null)
            {
                // Uniform defaults are used in closed mode; equal neighbouring values in a
                // supplied t would cause division by zero in the slopes.
                t = new double[] { 1, 2, 3, 4 };
            }

            double Delta1_x = 0;
            double Delta0_x = 0;
            double Delta1_y = 0;
            double Delta0_y = 0;
            double d1_x = 0;
            double d1_y = 0;

            // Grenzableitung für dk
            // x = y_k+1 - y_k / x_k+1 - x_k
            Delta1_x = (p2.X - p1.X) / (t[2] - t[1]);
            Delta0_x = (p1.X - p0.X) / (t[1] - t[0]);
            Delta1_y = (p2.Y - p1.Y) / (t[2] - t[1]);
            Delta0_y = (p1.Y - p0.Y) / (t[1] - t[0]);
            // d_k = ((x_k+1 - x_k)*Delta_x_(k-1) + (x_k - x_(k-1))*Delta_x_(k)) / (x_k+1 - x_(k-1))
            d1_x = ((t[2] - t[1]) * Delta0_x + (t[1] - t[0]) * Delta1_x) / (t[2] - t[0]);
            d1_y = ((t[2] - t[1]) * Delta0_y + (t[1] - t[0]) * Delta1_y) / (t[2] - t[0]);

            PointCollection BezierPoint = new PointCollection();
            BezierPoint.Add(p1);

            // Kontrollpunkte
            BezierPoint.Add(new Point(p1.X + (1.0 / 3) * (t[2] - t[1]) * d1_x, p1.Y + (1.0 / 3) * (t[2] - t[1]) * d1_y));

            // Repeats the tangent construction shifted one index, giving the tangent at p2 from
            // p1, p2 and p3.
            Delta1_x = (p3.X - p2.X) / (t[3] - t[2]);
            Delta0_x = (p2.X - p1.X) / (t[2] - t[1]);
            Delta1_y = (p3.Y - p2.Y) / (t[3] - t[2]);
            Delta0_y = (p2.Y - p1.Y) / (t[2] - t[1]);
            d1_x = ((t[3] - t[2]) * Delta0_x + (t[2] - t[1]) * Delta1_x) / (t[3] - t[1]);
            d1_y = ((t[3] - t[2]) * Delta0_y + (t[2] - t[1]) * Delta1_y) / (t[3] - t[1]);
            BezierPoint.Add(new Point(p2.X - (1.0 / 3) * (t[3] - t[2]) * d1_x, p2.Y - (1.0 / 3) * (t[3] - t[2]) * d1_y));
            BezierPoint.Add(p2);

            return PointBezierFunction(BezierPoint, u);
        }

        /// <summary>
        /// Lagrange basis polynomial k over n equally spaced nodes i/(n - 1) on [0, 1]. Example n =
        /// 3, k = 1, t = 0.25: nodes 0, 0.5, 1 give (0.25/0.5) * (-0.75/-0.5) = 0.75. For n = 1 the
        /// loop never runs and the result is 1.
        /// </summary>
        private double LagrangeBasisFunction(int n, int k, double t)
        {
            double L = 1;
            double ti = 0;
            double tk = k / (n - 1.0);

            for (int i = 0; i <= n - 1; i++)
            {
                if (i != k)
                {
                    ti = i / (n - 1.0);
                    L *= (t - ti) / (tk - ti);
                }
            }
            return L;

        }

        /// <summary>
        /// The curve passes through p[k] at t = k/(n - 1), because basis k is 1 there and every
        /// other basis is 0.
        /// </summary>
        private Point GetLagrangianAtPointT(PointCollection p, double t)
        {
            int n = p.Count;
            double x = 0;
            double y = 0;

            for (int k = 0; k <= n - 1; k++)
            {
                x += LagrangeBasisFunction(n, k, t) * p[k].X;
                // The basis value is computed twice, once for x and once for y, with identical
                // arguments.
                y += LagrangeBasisFunction(n, k, t) * p[k].Y;
            }

            return new Point(x, y);
        }

        PointCollection LagrangianInterpolation(PointCollection p, double StepSize = 0.01)
        {
            PointCollection LagrangePoints = new PointCollection();
            if (p.Count == 0) return LagrangePoints;

            for (double t = 0; t <= 1; t += StepSize)
            {
                LagrangePoints.Add(GetLagrangianAtPointT(p, t));
            }

            // The last point is appended every time, so the curve ends on it even if the stepping
            // stopped short of t = 1.
            LagrangePoints.Add(p[p.Count - 1]);
            return LagrangePoints;
        }

        /// <summary>
        /// Monotone-chain style hull: duplicates are removed, points are sorted by x then y, and
        /// the ascending list is pruned into one chain while a reversed copy is pruned into the
        /// other. The lower chain comes first, then upper points not already in it, and the first
        /// point is repeated to close the outline.
        /// </summary>
        public PointCollection ConvexHull2D(PointCollection points)
        {

            PointCollection UpperPoints = new PointCollection();
            PointCollection LowerPoints = new PointCollection();
            PointCollection ResultPoints = new PointCollection();
            PointCollection RefinedPoints = new PointCollection();

            foreach (Point p in points)
            {
                if (!RefinedPoints.Contains(p)) RefinedPoints.Add(p);
            }

            PointCollection Result = new PointCollection();
            UpperPoints = SortPoints(RefinedPoints, true);

            // Both names now refer to the same collection, so pruning LowerPoints also changes
            // UpperPoints; the reversed copy below is taken before any pruning.
            LowerPoints = UpperPoints;

            for (int i = UpperPoints.Count - 1; i >= 0; i--)
            {
                ResultPoints.Add(UpperPoints[i]);
            }

            // -1 = Links; 0 = auf Linie; 1 = rechts
            bool Brk = false;
            int Counter = 0;
            int Status = 0;
            while (Counter < LowerPoints.Count - 2)
            {
                // Classifies the middle point of three consecutive points against the line from
                // the first to the third.
                Status = WhichSide(LowerPoints[Counter + 1], LowerPoints[Counter], LowerPoints[Counter + 2]);

                if ((Status == -1) || (Status == 0))
                {
                    LowerPoints.RemoveAt(Counter + 1);
                    // After a removal the scan restarts from index 0, because a removal can make
                    // an earlier triple non-convex.
                    Counter = 0;
                    Brk = true;
                }
                if ((!Brk))
                {
                    Counter++;
                }

                Brk = false;
            }
            Counter = 0;
            Brk = false;

            // Run a sweep clockwise for the top part of the polygon
            while (Counter < ResultPoints.Count - 2)
            {
                // The same pruning runs on the reversed list, which gives the chain on the other
                // side.
                Status = WhichSide(ResultPoints[Counter + 1], ResultPoints[Counter], ResultPoints[Counter + 2]);

                if ((Status == -1) || (Status == 0))
                {
                    ResultPoints.RemoveAt(Counter + 1);
                    Counter = 0;
                    Brk = true;
                }

                if ((!Brk))
                {
                    Counter++;
                }

                Brk = false;
            }

            foreach (Point P in LowerPoints)
            {
                Result.Add(P);
            }

            foreach (Point p in ResultPoints)
            {
                // The two chains share their extreme points, so those are added only once.
                if (!Result.Contains(p))
                {
                    Result.Add(p);
                }

            }
            if (Result.Count != 0) Result.Add(Result[0]);

            return Result;
        }

        /// <summary>
        /// Sign of the 2D cross product of (End - Start) and (P - Start) in screen coordinates; for
        /// example Start (0,0), End (10,0), P (5,5) gives 5*10 - 0 = 50, so the result is -1. Only
        /// an exactly zero product counts as collinear.
        /// </summary>
        int WhichSide(Point PointToBeEvaluated, Point StartPointOnLine, Point EndPointOnLine)
        {
            double Orientation = (PointToBeEvaluated.Y - StartPointOnLine.Y) * (EndPointOnLine.X - StartPointOnLine.X) - (EndPointOnLine.Y - StartPointOnLine.Y) * (PointToBeEvaluated.X - StartPointOnLine.X);

            if (Orientation > 0)
            {
                return -1;
            }
            else if (Orientation == 0)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Sorts a copy, so the input collection keeps its order; ties on the main axis are ordered
        /// by the other axis.
        /// </summary>
        public PointCollection SortPoints(PointCollection samplepoints, bool SortByXdirection)
        {
            Point[] pointarray = new Point[samplepoints.Count];
            samplepoints.CopyTo(pointarray, 0);

            PointSort Sorter;
            if (SortByXdirection)
            {
                Sorter = new PointSort(PointSort.Mode.X);
            }

            else
            {
                Sorter = new PointSort(PointSort.Mode.Y);
            }

            Array.Sort(pointarray, Sorter);
            PointCollection ResultPoint = new PointCollection();

            foreach (Point p in pointarray)
            {
                ResultPoint.Add(p);
            }

            return ResultPoint;
        }

        /// <summary>
        /// Samples only the parameter range [knot[Degree], knot[p.Count]), where the basis
        /// functions are complete. Example: knots 0,0,0,1,1,1 with 3 points give t = 0 to 0.95, 20
        /// samples; t = 1 is excluded because the intervals are half-open, so the last control
        /// point is appended instead.
        /// </summary>
        private PointCollection BSplineFunction(PointCollection p, double StepSize, double[] knotvector, int Degree)
        {
            PointCollection BSplinePoints = new PointCollection();
            for (double t = knotvector[Degree]; t < knotvector[p.Count]; t += StepSize)
            {
                BSplinePoints.Add(BSplinePoint(t, p, knotvector, Degree));
            }
            if (p.Count != 0 && !BSplinePoints.Contains(p[p.Count - 1])) BSplinePoints.Add(p[p.Count - 1]);
            return BSplinePoints;
        }

        private Point BSplinePoint(double t, PointCollection ControlPoints, double[] KnotVector, int Degree)
        {
            // The caller's degree formula makes this equal; a mismatch only shows a message, and
            // evaluation carries on.
            int dimension = Degree + ControlPoints.Count + 1;
            if (dimension != KnotVector.Length)
            {
                MessageBox.Show("Dont compute. The degree + Number of control points + 1 != number of knots");
            }

            Point C = new Point(0, 0);

            for (int i = 0; i < ControlPoints.Count; i++)
            {
                // The curve point is the sum of control points weighted by their degree-Degree
                // basis values at t.
                double B = BasisFunction(Degree, i, KnotVector, t);
                C.X += ControlPoints[i].X * B;
                C.Y += ControlPoints[i].Y * B;
            }

            return C;
        }

        /// <param name="k"> Der Grad des BSplines</param>
        /// <param name="i"> Der Index des Basissplines</param>
        /// <param name="u"> Der Knotenvektor aus Zeitpunkten</param>
        /// <param name="t"> Der Zeitpunkt</param>
        private double BasisFunction(int k, int i, double[] u, double t)
        {
            // Check whether the j+degree+1th knot = j knot. If so, then let the quotient equal 0.
            if (k == 0)
            {
                // Degree-0 base case of the Cox-de Boor recursion: 1 on the half-open span [u[i],
                // u[i+1]), so at t equal to the last knot every degree-0 function is 0.
                if (u[i] <= t && t < u[i + 1])
                    return 1; //Return degree of 0
                else
                    return 0;
            }

            // Multiplication by zero means dropping the following term
            double left;
            // Repeated knots make this span zero-width, and the 0/0 term is taken as 0. Example k
            // = 1, i = 0, knots [0,1,2], t = 0.5: left = 0.5/1 * 1 = 0.5, right = 1.5/1 * 0 = 0,
            // result 0.5.
            if (u[i + k] == u[i])
                left = 0;
            else
                left = (t - u[i]) / (u[i + k] - u[i]) * BasisFunction(k - 1, i, u, t);
            // Multiplication by zero means dropping the following term
            double right;
            // Same rule for the second term, which reaches up to u[i+k+1]; the knot vector must be
            // long enough for that index.
            if (u[i + k + 1] == u[i + 1])
                right = 0;
            else
                right = (u[i + k + 1] - t) / (u[i + k + 1] - u[i + 1]) * BasisFunction(k - 1, i + 1, u, t);

            return left + right;
        }

        /// <summary>
        /// Comparer for Array.Sort that orders points lexicographically, by X then Y or by Y then
        /// X, and returns 0 only for equal points.
        /// </summary>
        private class PointSort : System.Collections.IComparer
        {
            public enum Mode { X, Y, }

            /// <summary>
            /// The constructor overwrites this default.
            /// </summary>
            private Mode currentMode = Mode.X;

            public PointSort(Mode mode)
            {
                currentMode = mode;
            }

            private int IComparer_Compare(object a, object b)
            {
                // The unboxing casts throw if the sorted array holds anything that is not a Point.
                Point startpoint = (Point)a;
                Point endpoint = (Point)b;

                if (currentMode == Mode.X)
                {
                    if (startpoint.X > endpoint.X)
                    {
                        return 1;
                    }
                    else if (startpoint.X < endpoint.X)
                    {
                        return -1;
                    }
                    else
                    {

                        if (startpoint.Y > endpoint.Y)
                        {
                            return 1;
                        }
                        else if (startpoint.Y < endpoint.Y)
                        {
                            return -1;
                        }
                        else
                        {
                            return 0;
                        }
                    }

                }
                else
                {
                    if (startpoint.Y > endpoint.Y)
                    {
                        return 1;
                    }
                    else if (startpoint.Y < endpoint.Y)
                    {
                        return -1;
                    }
                    else
                    {
                        if (startpoint.X > endpoint.X)
                        {
                            return 1;
                        }
                        else if (startpoint.X < endpoint.X)
                        {
                            return -1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }

            /// <summary>
            /// The explicit interface implementation forwards to the private compare method, so
            /// Array.Sort reaches it only through IComparer.
            /// </summary>
            int System.Collections.IComparer.Compare(object a, object b)
            {
                return IComparer_Compare(a, b);
            }
        }
    }
}
