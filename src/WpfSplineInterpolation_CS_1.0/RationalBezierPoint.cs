using System;
using WpfSplineInterpolationCS;

// Object: This object tracks the number and weights of each interpolation point. It is inherited from BindableBase Class which
// allows editing the ObservableCollection item - thus, each time an editing box is changed on the screen, the point
// is updated across the observable collection.
public class RationalBezierPoint : BindableBase
{
    private int pPointNumber;
    private double pWeight,pOverhauserWeight;
    public static int ID = 1;
 
    public void reset()
    {
        // Affects the static counter shared by all points, not this instance; existing points keep
        // their numbers.
        RationalBezierPoint.ID = 1;
    }
                
    public RationalBezierPoint()
    {
        // Takes the next shared number then advances it, so the first point after reset() gets 1
        // and the second gets 2.
        this.PointNumber = RationalBezierPoint.ID;
        RationalBezierPoint.ID = RationalBezierPoint.ID + 1;
    }

    // Point Definition
    public int PointNumber
    {
        get { return pPointNumber; }
        set { SetProperty(ref pPointNumber, value); }

    }

    // Weight
    public double Weight
    {
        get { return pWeight; }
        set
        { 
              SetProperty(ref this.pWeight , value);
        }
    }

    // Overhauser weight
    public double OverhauserWeight
    {
        get { return pOverhauserWeight; }
        set { SetProperty(ref pOverhauserWeight, value); }
    }
}
