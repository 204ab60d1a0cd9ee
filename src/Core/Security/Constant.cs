/*
 * Holds the character table that Cypher shifts characters within.
 */
using System;

namespace Core.Security
{
	public class Constant 
	{
		public Constant ()
		{
		}


		public static String RESOURCE = "abcdefghiJklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
	}
}
