/*
 * Saves a link between two closed shapes as entity IDs and toolpath indices, plus its path
 * segments and optional root entities, with -1 meaning no root entity. RecreateLinkData takes the
 * already-restored entity objects for those IDs and builds a new LinkData. The caller resolves the
 * IDs, as SaveDatabaseFormat_1_5_0 does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class LinkData_1_5_0
	{
		#region Private Fields
		private int previousEntity;
		private int previousToolpathIndex;
		private int nextEntity;
		private int nextToolpathIndex;
		private ArrayList segments = new ArrayList();
		[OptionalField]
		private int sourceRootEntity = -1;
		[OptionalField]
		private int destinationRootEntity = -1;
		#endregion
		#region Public Properties
		public int PreviousEntity
		{
			get
			{ return previousEntity; }
		}
		public int NextEntity
		{
			get
			{ return nextEntity; }
		}
		public int SourceRootEntity
		{
			get
			{ return sourceRootEntity; }
		}
		public int DestinationRootEntity
		{
			get
			{ return destinationRootEntity; }
		}
		#endregion

		/// <summary>
		/// Field initializers do not run during deserialization. Without this, a stream lacking the
		/// optional root fields would leave them at 0, which reads as entity 0. Setting -1 first
		/// makes them mean no root unless the stream supplies a value.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			sourceRootEntity = -1;
			destinationRootEntity = -1;
		}

		#region Restore Serialized Constructor
		public LinkData RecreateLinkData(ClosedShape previousEntity, ClosedShape nextEntity, Entity sourceRootEntity, Entity destinationRootEntity)
		{
			LinkData link = new LinkData();
			link.RawLinkPath = new List<DSegment2D>();
			foreach (DSegment2D segment in segments)
			{
				link.RawLinkPath.Add(segment);
			}
			link.Source = previousEntity;
			link.SourceToolpathIndex = previousToolpathIndex;
			link.Destination = nextEntity;
			link.DestinationToolpathIndex = nextToolpathIndex;
			link.SourceRootEntity = sourceRootEntity;
			link.DestinationRootEntity = destinationRootEntity;
			return link;
		}
		#endregion

		#region Constructor (LinkData)
		public LinkData_1_5_0(LinkData link)
		{
			foreach (DSegment2D segment in link.RawLinkPath)
			{
				segments.Add(segment);
			}
			previousEntity = link.Source.EntityID;
			previousToolpathIndex = link.SourceToolpathIndex;
			// A null root entity is stored as -1.
			sourceRootEntity = link.SourceRootEntity == null ? -1 : link.SourceRootEntity.EntityID;
			nextEntity = link.Destination.EntityID;
			nextToolpathIndex = link.DestinationToolpathIndex;
			destinationRootEntity = link.DestinationRootEntity == null ? -1 : link.DestinationRootEntity.EntityID;
		}

		public LinkData_1_5_0()
		{
		}
		#endregion
	}
}
