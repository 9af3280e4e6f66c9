-- Creates the FileReview schema, its tables and procedures. Batches are split on GO lines.
create schema fre
GO
create table fre.Project (
    id int identity(1,1) primary key,
    Name nvarchar(200) not null
)
GO
create table fre.Review (
    id int identity(1,1) primary key,
    ProjectId int null references fre.Project (id),
    ReviewerName nvarchar(200) null,
    FilePath nvarchar(2000) not null,
    FileName nvarchar(500) not null,
    FileModified datetime null,
    HasIssue int not null,
    ReviewTitle nvarchar(500) null,
    ReviewNotes nvarchar(max) null,
    CreatedDt datetime not null default (getdate())
)
GO
create procedure fre.ProjectAdd
    @Project nvarchar(200)
as
insert into fre.Project (Name) values (@Project)
GO
create procedure fre.ReviewAdd
    @issue int,
    @reviewTitle nvarchar(500),
    @reviewNotes nvarchar(max),
    @FileModified datetime,
    @FilePath nvarchar(2000),
    @FileName nvarchar(500),
    @ReviewerName nvarchar(200),
    @Project nvarchar(200)
as
insert into fre.Review (ProjectId, ReviewerName, FilePath, FileName, FileModified, HasIssue, ReviewTitle, ReviewNotes)
values ((select min(p.id) from fre.Project p where p.Name = @Project), @ReviewerName, @FilePath, @FileName, @FileModified, @issue, @reviewTitle, @reviewNotes)
GO
