// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class NameDialog : DialogBase
{
}
