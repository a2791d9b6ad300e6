/*
 * Declares an 895 by 555 form with no controls whose Load handler does nothing, so showing it
 * opens a blank window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PJMTool
{
    public class ParallelCoordinates : Form
    {
        private System.ComponentModel.IContainer components;

        public ParallelCoordinates()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; its body is empty.
        /// </summary>
        private void ParallelCoordinates_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ParallelCoordinates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 555);
            this.Name = "ParallelCoordinates";
            this.Load += new System.EventHandler(this.ParallelCoordinates_Load);
            this.ResumeLayout(false);
        }
    }
}
