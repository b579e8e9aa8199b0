using UnityEngine;
using System.Collections.Generic;

/** Used to get the data from a component for some target, e.g.
    serialization. Generally only used by components.
 */
public interface ComponentSerializer{
  /** Returns whether there is data to get. If there is no data to get,
      then GetData will be null, and should not be used. Allows Automatic
      components to not serialize.
   */
  bool HasData();

  /** Get the human-readable name of the data this gives. E.g., for
      Location this would be "location"
   */
  string GetDataName();
  
  /** Gets the data for this component. A ComponentSerializer should
      already have reference to the target needed for getting the
      data.
      
      Returns null if there is no data. Use HasData() to check if
      there is data to get.
   */
  object GetData();
}

/** Used to put data into a component. Generally only used by
    components.
 */
public interface ComponentPuppet{
  /** Get the human-readable name of the data it takes, in the same
      format as ComponentSerializer#GetDataName (used for serializing
      it).
   */
  string GetDataName();

  /** Puts the given data into the component. Up to the component to
      cast it to the type they expect. Correct data type is guarenteed
      based on the use of GetDataName and HasData()
   */
  void PutData(object data);
}

/// <summary>
/// Smooths a stream of values. push adds a sample, get returns the current smoothed value, and
/// reset starts over from the given initial value instead of the samples pushed so far.
/// </summary>
public interface Filter{
  void push(double datum);
  double get();
  void reset(double init);
}

/// <summary>
/// Something that can keep hold of physical bodies. Hold returns whether the body was taken, and
/// Held lists the bodies held at present.
/// </summary>
public interface IHoldObject{
  bool Hold(Rigidbody held);

  IEnumerable<Rigidbody> Held { get; }
}
