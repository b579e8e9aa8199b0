using UnityEngine;

using System.Security.Cryptography;

/** Central Server Login Information */
public enum LoginResult{ SUCCESS, ERROR_SEARCH, ERROR_UNKNOWN, ERROR_NO_ACCESS }
