create table message(id int identity primary key, username varchar(50), content text, writetime datetime default (getdate()))
go
create table answer(id int primary key, content text, answertime datetime default (getdate()))
go
create table userinfo(username varchar(50), password varchar(50), privilege varchar(50))
go
create procedure deletemessage @id int as
delete from answer where id=@id
delete from message where id=@id
go
create procedure reply @id int, @content text as
delete from answer where id=@id
insert into answer(id,content) values(@id,@content)
go
insert into userinfo values('admin','admin','admin')
go
